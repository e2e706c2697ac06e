// Stand-in for the engine's UI (UnityEngine.UI): texts, images and buttons, drawn by nobody.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        /// <summary>The Image on the button's own object.</summary>
        public Image image { get { return GetComponent<Image>(); } }
    }
}
