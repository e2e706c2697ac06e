// The host: does the engine's part of loading the scenes (Scenes.cs), running the frames,
// reporting the truck's contacts and passing on the player's taps and key presses.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Scenes.Register appends to the engine's scene list on each call, so this static flag stops a
    /// second Load from adding the scenes again and shifting their build indexes.
    /// </summary>
    static bool registered;

    /// <summary>
    /// Starts at the main menu, then runs one command per console line and prints the screen after
    /// each, until a script calls Application.Quit or input ends.
    /// </summary>
    public static void Main()
    {
        Load("MainMenu");
        Show();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
            Show();
        }
    }

    /// <summary>Loads a scene as the game's start does, and runs its first frame.</summary>
    public static void Load(string scene)
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        // Clearing quit lets Load be used again after a game has quit.
        Engine.quit = false;
        // LoadLevel only requests the scene; the zero-second Step after it builds the scene at the
        // frame's end, then wakes and starts its active scripts, so nothing is loaded without that
        // Step.
        Application.LoadLevel(scene);
        Engine.Step(0);
    }

    /// <summary>Carries out one command line: click, key, wait, enter, exit or drop.</summary>
    public static void Run(string line)
    {
        // Runs of spaces count as one separator, so a blank line gives no words, FirstOrDefault
        // returns null and the line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "click":
                Click(arg, words.Length > 2 ? words[2] : "");
                break;
            // Escape is the only key known; any other key falls through to the default message.
            case "key" when arg == "escape":
                Engine.Press(KeyCode.Escape);
                Engine.Step(0);
                break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Time passes in frames of 0.1 real seconds: "wait 2.5" runs 25 frames, while
                // "wait 0.04" rounds to 0 and runs none; the loop stops early once a script quits.
                for (int frames = (int)Math.Round(seconds * 10); frames > 0 && !Engine.quit; frames--)
                {
                    Engine.Step(0.1f);
                }
                break;
            case "enter":
                Touch(arg, "OnTriggerEnter");
                break;
            case "exit":
                Touch(arg, "OnTriggerExit");
                break;
            case "drop" when int.TryParse(arg, out int count):
                Drop(count);
                break;
            default:
                Console.WriteLine("No such command: " + line);
                break;
        }
    }

    /// <summary>What a button does: the public method of an active script, then one frame.</summary>
    static void Click(string method, string arg)
    {
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy).ToArray())
        {
            foreach (MonoBehaviour behaviour in o.GetComponents<MonoBehaviour>())
            {
                // DeclaredOnly keeps inherited methods such as StartCoroutine from matching; a
                // missing method word becomes "", which matches nothing and prints the message
                // below.
                MethodInfo info = behaviour.GetType().GetMethod(method ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (behaviour.enabled && info != null)
                {
                    o.SendMessage(method, arg);
                    Engine.Step(0);
                    return;
                }
            }
        }
        Console.WriteLine("No active script here has a method " + method);
    }

    /// <summary>The truck drives into or out of an active object.</summary>
    static void Touch(string name, string message)
    {
        // The truck's Collider is passed so that Engine.Call picks an overload taking a Collider,
        // falling back to a parameterless one.
        GameObject target = Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        GameObject truck = GameObject.FindGameObjectWithTag("Player");
        if (target == null || truck == null)
        {
            Console.WriteLine("No active " + name + " and truck here");
            return;
        }
        target.SendMessage(message, truck.GetComponent<Collider>());
    }

    /// <summary>Cargo pieces whose gravity is on fall onto the terrain.</summary>
    static void Drop(int count)
    {
        // Takes up to count active cargo pieces in creation order whose gravity is on; a count of
        // zero or less selects none and prints the message.
        GameObject terrain = GameObject.FindGameObjectWithTag("Terrain");
        GameObject[] pieces = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<goodsGravity>() != null
            && o.GetComponent<Rigidbody>().useGravity).Take(count).ToArray();
        if (terrain == null || pieces.Length == 0)
        {
            Console.WriteLine("No cargo with gravity on to drop");
            return;
        }
        foreach (GameObject piece in pieces)
        {
            piece.SendMessage("OnCollisionEnter", new Collision { gameObject = terrain });
        }
    }

    /// <summary>Prints the screen: the scene, the time scale and each active object.</summary>
    public static void Show()
    {
        Console.WriteLine("== " + Application.loadedLevelName + "  timeScale " + Time.timeScale);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            // Each object shows at most one detail, checked in this order: Text, Image sprite name
            // (empty brackets when none), arrow heading, sun angle, fade alpha.
            string shown = text != null ? ": \"" + text.text + "\""
                : image != null ? " [" + (image.sprite == null ? "" : image.sprite.name) + "]"
                : o.GetComponent<ArrowLookAt>() != null ? "  heading " + Degrees(MathF.Atan2(Forward(o).X, Forward(o).Z))
                : o.GetComponent<dayNight>() != null ? "  angle " + Degrees(MathF.Asin(-Forward(o).Y))
                : o.GetComponent<FadeOutCamera>() != null ? "  alpha " + o.GetComponent<FadeOutCamera>().alpha.ToString("0.00", CultureInfo.InvariantCulture)
                : "";
            Console.WriteLine("  " + o.name + shown);
        }
    }

    /// <summary>The way the object faces.</summary>
    static System.Numerics.Vector3 Forward(GameObject o)
    {
        // The engine's quaternion is copied into System.Numerics to rotate the unit Z vector.
        Quaternion q = o.transform.rotation;
        return System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitZ, new System.Numerics.Quaternion(q.x, q.y, q.z, q.w));
    }

    static string Degrees(float radians)
    {
        // Rounds to one decimal with a dot: pi/2 prints "90", 0.5236 prints "30.5"? no, "30".
        return (radians * 180 / MathF.PI).ToString("0.#", CultureInfo.InvariantCulture);
    }
}
