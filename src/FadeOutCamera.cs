/*
 * Draws a full-screen black texture from OnGUI, whose alpha moves by fadeDir times fadeSpeed times
 * deltaTime on each call and is clamped to 0..1; once alpha reaches 1, fadeDir flips so the
 * overlay fades back out.
 */
using UnityEngine;

public class FadeOutCamera : MonoBehaviour {

    public Texture fadeTexture;

    private bool fadeIn;

    public float alpha;

    public float fadeDir = -1;


    private float fadeSpeed = 0.1f;
    private int drawDepth = -1000;

    public AudioClip fadeOutSound;

    // Use this for initialization
    void Start () {


    }

    // Update is called once per frame
    void Update () {

    }

    void OnGUI()
    {
        // With the default fadeDir of -1, alpha rises by 0.1 per second of deltaTime on each call;
        // OnGUI can run several times a frame, so the real rate can be higher.
        alpha -= fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(0, 0, 0, alpha);

        GUI.depth = drawDepth;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);

        // The exact comparison works because Clamp01 pins any overshoot to exactly 1.
        if (alpha == 1)
        {
            fadeIn = true;
            fadeDir = 1.0f;
        }

        // fadeIn is never cleared here, so from then on each call applies the step and draws a
        // second time.
        if (fadeIn)
        {
            alpha -= fadeDir * fadeSpeed * Time.deltaTime;
            alpha = Mathf.Clamp01(alpha);

            GUI.color = new Color(0, 0, 0, alpha);

            GUI.depth = drawDepth;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
        }


    }
}
