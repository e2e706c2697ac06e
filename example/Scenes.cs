// The scenes in build order, each made and wired as its scene file would be: 0 MainMenu,
// 1 LevelSelection, 2 to 9 level1 to level8. Sprites and textures are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene is an Action that the engine runs while loading; objects are made in the order below,
/// which is the order frames call their scripts and Show lists them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("LevelSelection", LevelSelection);
        // Level n gets gameTimes[n - 1], so level3 gets 150.
        float[] gameTimes = { 120, 120, 150, 150, 180, 180, 210, 240 };
        for (int n = 1; n <= 8; n++)
        {
            // Level returns a new closure holding its own gameTime, so each scene keeps the value
            // from registration.
            Engine.AddScene("level" + n, Level(gameTimes[n - 1]));
        }
    }

    static void MainMenu()
    {
        menuManager menu = Make("menuManager").AddComponent<menuManager>();
        menu.mainmenu = Make("mainmenu");
        // Both dialogs start hidden, and the sound and music buttons under settingDialog are
        // hidden with it.
        menu.closeDialog = Make("closeDialog", false);
        menu.settingDialog = Make("settingDialog", false);
        audio settings = Make("audio").AddComponent<audio>();
        settings.soundButton = MakeButton("soundButton", menu.settingDialog);
        settings.musicButton = MakeButton("musicButton", menu.settingDialog);
        // Blank sprites carry only a name, which Show prints in brackets.
        settings.SoundOn = Blank("SoundOn");
        settings.SoundOff = Blank("SoundOff");
        settings.MusicOn = Blank("MusicOn");
        settings.MusicOff = Blank("MusicOff");
        settings.MusicAudio = MakeAudio<AudioController>("music");
        settings.SoundAudio = MakeAudio<SoundsController>("sounds");
    }

    static void LevelSelection()
    {
        levelSelection select = Make("levelSelection").AddComponent<levelSelection>();
        // Nine glow objects, glow0 to glow8, each at the array index its name gives.
        select.glow = Enumerable.Range(0, 9).Select(n => Make("glow" + n, false)).ToArray();
        select.lockedButton = Make("lockedButton", false);
        select.NextButton = Make("NextButton", false);
        select.LoadingDialogue = Make("LoadingDialogue", false).AddComponent<Image>();
        // These objects are not stored; they exist so that the audio controllers have a source in
        // this scene.
        MakeAudio<AudioController>("music");
        MakeAudio<SoundsController>("sounds");
    }

    static Action Level(float gameTime)
    {
        return () =>
        {
            // The timer starts inactive, so its Timer neither wakes nor starts, and its text
            // children stay hidden, until something activates it.
            GameObject timerObject = Make("timer", false);
            Timer timer = timerObject.AddComponent<Timer>();
            timer.gameTime = gameTime;
            timer.mins = MakeText("mins", timerObject, "");
            timer.secs = MakeText("secs", timerObject, "");
            timer.MilliSecs = MakeText("MilliSecs", timerObject, "");
            timer.CanvasTimer = Make("CanvasTimer", true, timerObject);
            timer.CanvasTimer.AddComponent<Animator>().enabled = false;

            game_Manager manager = Make("game_Manager").AddComponent<game_Manager>();
            manager.mainCanvas = Make("mainCanvas", false);
            manager.pauseDialog = Make("pauseDialog", false);
            manager.levelCompletePanel = MakePanel("levelCompletePanel");
            manager.levelFailedPanel = MakePanel("levelFailedPanel");
            manager.levelDescriptionPanel = Make("levelDescriptionPanel");
            manager.GamePlayPanel = Make("GamePlayPanel", false);
            manager.timer = timerObject;

            // The Player tag and the Collider are what Touch looks up and sends in contacts.
            GameObject truck = Make("Truck");
            truck.tag = "Player";
            truck.AddComponent<Rigidbody>();
            truck.AddComponent<Collider>();
            truck.AddComponent<RCCCarControllerV2>();
            GameObject trucklights = Make("Trucklights", false, truck);

            ArrowLookAt arrow = Make("Arrow").AddComponent<ArrowLookAt>();
            // The arrow sits at the origin, so the checkpoint is at heading 0, the pickup at
            // atan2(100, 100) = 45 and the destination at -90; only the checkpoint starts active.
            GameObject checkpoint = MakePoint("Checkpoint", true, 0, 100);
            GameObject pickup = MakePoint("Pickup", false, 100, 100);
            GameObject destination = MakePoint("Destination", false, -100, 0);
            arrow.targets.AddRange(new[] { checkpoint, pickup, destination });

            CheckPoint check = checkpoint.AddComponent<CheckPoint>();
            check.nextPoint = pickup;
            check.DirectionalArrow = arrow.gameObject;

            FadeOutCamera fade = Make("FadeCamera").AddComponent<FadeOutCamera>();
            fade.fadeTexture = new Texture { name = "fadeTexture" };
            fade.alpha = 1;

            PickupPoint load = pickup.AddComponent<PickupPoint>();
            load.nextPoint = destination;
            load.currentPoint = pickup;
            load.DirectionalArrow = arrow.gameObject;
            load.fadeCamera = fade.gameObject;
            load.objectsToUnload = Make("CargoAtPickup");
            // CargoOnTruck starts inactive under the truck, so its pieces are hidden by hierarchy;
            // they are kinematic with gravity off, so Drop skips them until both change.
            load.loadedObjects = Make("CargoOnTruck", false, truck);
            for (int n = 1; n <= 3; n++)
            {
                GameObject piece = Make("Cargo" + n, true, load.loadedObjects);
                piece.AddComponent<Rigidbody>().isKinematic = true;
                piece.AddComponent<Collider>();
                piece.AddComponent<goodsGravity>().pickupPoint = pickup;
            }
            // Three matches the loop above and the "3" in both texts.
            load.totalObjects = 3;
            load.total = MakeText("total", manager.GamePlayPanel, "3");
            load.contained = MakeText("contained", manager.GamePlayPanel, "3");
            load.BlackOut = Make("BlackOut", false);

            destinationPoint deliver = destination.AddComponent<destinationPoint>();
            deliver.t = timerObject;
            deliver.game_manager = manager.gameObject;

            // Drop finds the terrain by this tag.
            Make("Terrain").tag = "Terrain";

            dayNight sun = Make("Sun").AddComponent<dayNight>();
            sun.Trucklights = trucklights;
            sun.lightsOn = Blank("lightsOn");
            sun.lightsOff = Blank("lightsOff");
            sun.lightsButton = MakeButton("lightsButton", manager.GamePlayPanel);
            // The button starts showing lightsOff, which Show prints as [lightsOff].
            sun.lightsButton.image.sprite = sun.lightsOff;
        };
    }

    /// <summary>
    /// The constructor adds the object to the engine's list; scripts added afterwards during the
    /// build wake only when the load finishes building.
    /// </summary>
    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        o.transform.parent = parent == null ? null : parent.transform;
        return o;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static Text MakeText(string name, GameObject parent, string text)
    {
        Text label = Make(name, true, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, GameObject parent)
    {
        GameObject o = Make(name, true, parent);
        o.AddComponent<Image>();
        return o.AddComponent<Button>();
    }

    static AudioSource MakeAudio<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject o = Make(name);
        AudioSource source = o.AddComponent<AudioSource>();
        o.AddComponent<T>();
        return source;
    }

    /// <summary>An end panel with the four Texts that game_Manager finds by tag.</summary>
    static GameObject MakePanel(string name)
    {
        // Both end panels carry the same four tags, and the tag search sees only objects active in
        // their hierarchy, so a search finds none of these Texts until a panel is shown.
        GameObject panel = Make(name, false);
        foreach (string tag in new[] { "highScore", "totalScore", "timeBonus", "itemsLost" })
        {
            MakeText(name + "." + tag, panel, "").gameObject.tag = tag;
        }
        return panel;
    }

    static GameObject MakePoint(string name, bool active, float x, float z)
    {
        GameObject o = Make(name, active);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }
}
