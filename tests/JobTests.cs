/*
 * Plays the game's screens end to end through Host. Each test loads a scene with empty saved
 * preferences and drives it with text commands: clicks, key presses, trigger entries and exits,
 * cargo drops and waits. It then checks what the scene objects show, the time scale, the ad banner
 * and the saved preferences. The helpers read the same global state the scripts change, so Start
 * has to come first or preferences from an earlier test would leak in. Output captures what the
 * scripts write to the console while its commands run. Level timings build on each other, so later
 * waits count from where ReachDestination stops.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts and the engine stand-in keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, each played through the host's scenes and commands, then
/// the rules those jobs rest on, beside their job.
/// </summary>
public class JobTests
{
    static void Start(string scene)
    {
        // Preferences are cleared before the load so the scene's start-up code sees a first run; a
        // test that needs a preference present as the scene starts calls Host.Load itself.
        PlayerPrefs.DeleteAll();
        Host.Load(scene);
    }

    static void Run(params string[] commands)
    {
        // Commands run in the given order, so each "wait" counts from the end of the command
        // before it.
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>
    /// Returns everything written to the console while the commands ran, which is how tests see
    /// effects that leave no scene state, such as shared text, opened addresses, interstitials and
    /// the banner being hidden.
    /// </summary>
    static string Output(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(commands);
        }
        finally
        {
            // Restored in finally so a command that throws does not leave later tests writing into
            // a discarded writer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static GameObject Find(string name)
    {
        // Takes the first object with exactly this name and gives null when none matches, which
        // Shows and the dropped-cargo check rely on.
        return Engine.objects.Find(o => o.name == name);
    }

    static bool Shows(string name)
    {
        GameObject o = Find(name);
        // A missing object counts as hidden, and activeInHierarchy also treats an object under an
        // inactive parent as hidden.
        return o != null && o.activeInHierarchy;
    }

    static string Text(string name)
    {
        // The object must exist and carry a Text; otherwise this throws instead of failing an
        // assertion.
        return Find(name).GetComponent<Text>().text;
    }

    static T Script<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    static float Degrees(float radians)
    {
        // Example: π radians gives 180. Tests pass it 2·atan2 of one quaternion axis component and
        // w, which is the angle of a rotation about that single axis.
        return radians * 180 / MathF.PI;
    }

    /// <summary>A dialog that freezes the game is open over its screen, with the banner, or closed.</summary>
    static void AssertDialog(string dialog, string screen, bool open)
    {
        Assert.Equal(open, Shows(dialog));
        Assert.Equal(!open, Shows(screen));
        // Open means time scale 0 and banner shown; closed means time scale back to 1 and banner
        // hidden, so one call checks either direction.
        Assert.Equal(open ? 0 : 1, Time.timeScale);
        Assert.Equal(open, AdsManager.Instance.bannerShown);
    }

    /// <summary>
    /// The shown time bonus: 50 a whole second left, read in the frame before the timer's last
    /// update, so up to one frame (0.1 s) more than the time left now.
    /// </summary>
    static int TimeBonus()
    {
        int bonus = int.Parse(Text("levelCompletePanel.timeBonus"));
        float left = Script<Timer>("timer").RemainingTime;
        // Example: with 12.95 s left the bonus may be from 600 (12 whole seconds × 50) up to 650,
        // since (int)(12.95 + 0.15) is 13; the extra 0.15 covers the frame the bonus may lag.
        Assert.InRange(bonus, (int)left * 50, (int)(left + 0.15f) * 50);
        return bonus;
    }

    /// <summary>Starts the level, passes the checkpoint and loads the cargo.</summary>
    static void ReachDestination(string level)
    {
        Start(level);
        // The pickup freezes time and blacks out; 4.1 s of waiting after it the destination is
        // shown and time runs again, as the pickup test checks step by step.
        Run("click levelDescriptionOK", "enter Checkpoint", "enter Pickup", "wait 4.1");
    }

    // Main menu

    [Fact]
    public void Play_loads_level_selection()
    {
        Start("MainMenu");
        Run("click Play");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void Settings_open_freeze_time_and_close_by_back_or_escape()
    {
        Start("MainMenu");
        Run("click Setting");
        AssertDialog("settingDialog", "mainmenu", true);
        Run("click SettingBack");
        AssertDialog("settingDialog", "mainmenu", false);
        // Escape closes the settings dialog just as the back button does.
        Run("click Setting", "key escape");
        AssertDialog("settingDialog", "mainmenu", false);
    }

    [Fact]
    public void Quit_dialog_opens_by_exit_or_escape_closes_and_quits()
    {
        Start("MainMenu");
        Run("key escape");
        Assert.True(Shows("closeDialog"));
        Assert.False(Shows("mainmenu"));
        Assert.True(AdsManager.Instance.bannerShown);

        // A second escape closes the quit dialog and hides the banner again.
        Run("key escape");
        Assert.False(Shows("closeDialog"));
        Assert.True(Shows("mainmenu"));
        Assert.False(AdsManager.Instance.bannerShown);

        Run("click Exit");
        Assert.True(Shows("closeDialog"));
        Run("click No");
        Assert.False(Shows("closeDialog"));
        Assert.True(Shows("mainmenu"));
        // No must leave the game running; only Yes sets the quit flag.
        Assert.False(Engine.quit);

        Run("click Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Share_hands_on_the_store_address_and_More_opens_the_developer_page()
    {
        Start("MainMenu");
        // Both clicks run under one capture, so each expected line only has to appear somewhere in
        // the combined output.
        string output = Output("click Share", "click More");
        Assert.Contains("Share: Chained Heavy Tractor Cargo Bus Simulator https://play.google.com/store/apps/details?id=com.example.games.tractor.chained", output);
        Assert.Contains("Opening https://play.google.com/store/apps/developer?id=Example+Studio", output);
    }

    [Fact]
    public void First_run_saves_on_and_the_buttons_flip_music_and_sound()
    {
        Start("MainMenu");
        // With preferences cleared, the main menu itself saves ON for both settings.
        Assert.Equal("ON", PlayerPrefs.GetString("MusicStatus"));
        Assert.Equal("ON", PlayerPrefs.GetString("SoundStatus"));

        // Each click flips its saved setting and button sprite, and the music click also flips the
        // music source's mute.
        Run("click MusicChange", "click SoundChange");
        Assert.Equal("OFF", PlayerPrefs.GetString("MusicStatus"));
        Assert.Equal("MusicOff", Find("musicButton").GetComponent<Image>().sprite.name);
        Assert.True(Script<AudioSource>("music").mute);
        Assert.Equal("OFF", PlayerPrefs.GetString("SoundStatus"));
        Assert.Equal("SoundOff", Find("soundButton").GetComponent<Image>().sprite.name);

        Run("click MusicChange");
        Assert.Equal("ON", PlayerPrefs.GetString("MusicStatus"));
        Assert.Equal("MusicOn", Find("musicButton").GetComponent<Image>().sprite.name);
        Assert.False(Script<AudioSource>("music").mute);
    }

    [Fact]
    public void Saved_settings_mute_the_music_and_sound_sources_on_scene_start()
    {
        Start("MainMenu");
        Run("click MusicChange", "click Play");
        Assert.True(Script<AudioSource>("music").mute);
        // The newly loaded scene applies the saved music setting at start, and sound stays on
        // because only music was turned off.
        Assert.False(Script<AudioSource>("sounds").mute);

        // Preferences are changed directly before the main menu reloads, so the sources must
        // follow the saved values at scene start, not only after button clicks.
        PlayerPrefs.SetString("MusicStatus", "ON");
        PlayerPrefs.SetString("SoundStatus", "OFF");
        Run("click Back");
        Assert.False(Script<AudioSource>("music").mute);
        Assert.True(Script<AudioSource>("sounds").mute);
    }

    // Level selection

    [Fact]
    public void An_unlocked_level_shows_next_and_glows()
    {
        // Start is not used because it would delete the level3 preference before the scene reads
        // it.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("level3", 1);
        Host.Load("LevelSelection");
        Run("click SelectScene level3");
        Assert.True(Shows("NextButton"));
        Assert.False(Shows("lockedButton"));
        // Only the selected level's glow is lit.
        Assert.True(Shows("glow3"));
        Assert.False(Shows("glow2"));
    }

    [Fact]
    public void A_locked_level_shows_locked_and_hides_next()
    {
        Start("LevelSelection");
        Run("click SelectScene level1");
        // With no saved preferences level1 is still playable, while level2 is locked.
        Assert.True(Shows("NextButton"));

        Run("click SelectScene level2");
        Assert.False(Shows("NextButton"));
        Assert.True(Shows("lockedButton"));
    }

    [Fact]
    public void Loading_shows_the_ad_at_two_seconds_and_the_level_at_four()
    {
        Start("LevelSelection");
        Run("click SelectScene level1", "click DisplayLoading");
        Assert.True(Shows("LoadingDialogue"));
        // Opening the loading dialog hides the banner.
        Assert.False(AdsManager.Instance.bannerShown);

        Assert.DoesNotContain("interstitial", Output("wait 1.9"));
        // The interstitial comes between 1.9 and 2.1 s after loading starts, while level selection
        // is still the loaded scene; at 4.1 s level1 has loaded.
        Assert.Contains("interstitial", Output("wait 0.2"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);

        Run("wait 2");
        Assert.Equal("level1", Application.loadedLevelName);
    }

    [Fact]
    public void Back_or_escape_returns_to_the_main_menu()
    {
        Start("LevelSelection");
        Run("click Back");
        Assert.Equal("MainMenu", Application.loadedLevelName);

        // Escape in level selection acts like Back.
        Run("click Play", "key escape");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // A level

    [Fact]
    public void The_description_shows_first_and_OK_starts_the_level()
    {
        Start("level1");
        Assert.True(Shows("levelDescriptionPanel"));
        // Until OK, time is frozen and the gameplay panel and timer stay hidden.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shows("GamePlayPanel"));
        Assert.False(Shows("timer"));

        Run("click levelDescriptionOK", "wait 1");
        Assert.False(Shows("levelDescriptionPanel"));
        Assert.True(Shows("GamePlayPanel"));
        Assert.True(Shows("mainCanvas"));
        Assert.Equal(1, Time.timeScale);
        // One second after OK the countdown reads 01:59.
        Assert.Equal("01", Text("mins"));
        Assert.Equal("59", Text("secs"));
    }

    [Fact]
    public void Pause_by_button_or_escape_and_resume()
    {
        Start("level1");
        // Escape does not pause while the description is still open.
        Run("key escape");
        Assert.False(Shows("pauseDialog"));
        Assert.Equal(0, Time.timeScale);

        Run("click levelDescriptionOK", "key escape");
        AssertDialog("pauseDialog", "mainCanvas", true);
        Run("key escape");
        AssertDialog("pauseDialog", "mainCanvas", false);
        Run("click Pause");
        AssertDialog("pauseDialog", "mainCanvas", true);
        Run("click Resume");
        AssertDialog("pauseDialog", "mainCanvas", false);
    }

    [Fact]
    public void The_countdown_warns_under_ten_seconds_and_fails_the_level_at_zero()
    {
        Start("level1");
        PlayerPrefs.SetInt("highestScore", 777);
        // Worked timeline: 44.5 s after OK the clock reads 01:15.50, so it began at two minutes;
        // 65 s more leaves 10.5 s with the warning animator still off; 1 s later 9.5 s is left and
        // it is on; 10 s more runs the time out.
        Run("click levelDescriptionOK", "wait 44.5");
        Assert.Equal("01", Text("mins"));
        Assert.Equal("15", Text("secs"));
        Assert.Equal("50", Text("MilliSecs"));

        Run("wait 65");
        Assert.False(Script<Animator>("CanvasTimer").enabled);
        Run("wait 1");
        Assert.True(Script<Animator>("CanvasTimer").enabled);
        Assert.False(Shows("levelFailedPanel"));

        Run("wait 10");
        Assert.True(Shows("levelFailedPanel"));
        Assert.Equal("-", Text("levelFailedPanel.timeBonus"));
        Assert.Equal("-", Text("levelFailedPanel.itemsLost"));
        Assert.Equal("-", Text("levelFailedPanel.totalScore"));
        // A failed level shows dashes for the score fields but still shows the saved highest
        // score, set before OK.
        Assert.Equal("777", Text("levelFailedPanel.highScore"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void A_checkpoint_shows_the_next_point_and_the_arrow_turns_to_it()
    {
        Start("level1");
        Run("click levelDescriptionOK");
        // The arrow starts with zero yaw; after the checkpoint and a 0.1 s wait it has turned to
        // 45 degrees toward the pickup.
        Assert.Equal(0, Degrees(2 * MathF.Atan2(Find("Arrow").transform.rotation.y, Find("Arrow").transform.rotation.w)), 1);

        Run("enter Checkpoint", "wait 0.1");
        Assert.True(Shows("Pickup"));
        Assert.False(Shows("Checkpoint"));
        Assert.Equal(45, Degrees(2 * MathF.Atan2(Find("Arrow").transform.rotation.y, Find("Arrow").transform.rotation.w)), 1);
    }

    [Fact]
    public void The_pickup_blacks_out_swaps_the_cargo_and_resets_the_fade_camera()
    {
        Start("level1");
        Run("click levelDescriptionOK", "wait 1");
        FadeOutCamera fade = Script<FadeOutCamera>("FadeCamera");
        // One second after OK the fade camera is part way through with direction 1.
        Assert.InRange(fade.alpha, 0.1f, 0.9f);
        Assert.Equal(1, fade.fadeDir);

        Run("enter Checkpoint", "enter Pickup");
        // Entering the pickup freezes time at once, yet the blackout appears between 0.9 and 1.1 s
        // later, so waits still advance the sequence while time is frozen.
        Assert.Equal(0, Time.timeScale);
        Run("wait 0.9");
        Assert.False(Shows("BlackOut"));
        Run("wait 0.2");
        Assert.True(Shows("BlackOut"));
        Assert.False(Shows("Destination"));

        Run("wait 3");
        Assert.True(Shows("Destination"));
        // After 4.1 s in all the swap is done: arrow index 2, pickup objects hidden, cargo on the
        // truck, blackout gone and time running.
        Assert.Equal(2, Script<ArrowLookAt>("Arrow").i);
        Assert.False(Shows("Pickup"));
        Assert.False(Shows("CargoAtPickup"));
        Assert.True(Shows("CargoOnTruck"));
        Assert.False(Shows("BlackOut"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shows("FadeCamera"));

        // Three seconds later the fade camera is hidden and reset to alpha 0 and direction -1.
        Run("wait 3");
        Assert.False(Shows("FadeCamera"));
        Assert.Equal(0, fade.alpha);
        Assert.Equal(-1, fade.fadeDir);
    }

    [Fact]
    public void Cargo_gets_gravity_and_a_dropped_piece_is_counted_lost()
    {
        ReachDestination("level1");
        Run("wait 0.3");
        Assert.False(Script<Rigidbody>("Cargo1").useGravity);
        // Cargo gravity turns on between 0.3 and 0.6 s after ReachDestination, which is why the
        // delivery test waits 0.6 before dropping.
        Run("wait 0.3");
        Assert.True(Script<Rigidbody>("Cargo1").useGravity);

        // Dropping piece 1 removes its object, shows 2 contained and adds one to the static
        // dropped count.
        Run("drop 1");
        Assert.Null(Find("Cargo1"));
        Assert.Equal("2", Text("contained"));
        Assert.Equal(1, goodsGravity.itemsDropped);
    }

    [Fact]
    public void A_delivery_pays_cash_and_completes_the_level()
    {
        ReachDestination("level1");
        // The dropped piece counts as lost, and 2.1 s in the destination is just past the two
        // seconds needed to deliver.
        Run("wait 0.6", "drop 1", "enter Destination", "wait 2.1");
        Assert.Equal(1000, PlayerPrefs.GetInt("cash"));
        Assert.True(Shows("levelCompletePanel"));
        int bonus = TimeBonus();
        Assert.Equal("1", Text("levelCompletePanel.itemsLost"));
        // Worked: the expected total is the time bonus minus 50 for the one lost piece plus 500,
        // e.g. 600 − 50 + 500 = 1050, which also becomes the highest score since none was saved.
        Assert.Equal((bonus - 50 + 500).ToString(), Text("levelCompletePanel.totalScore"));
        Assert.Equal(bonus - 50 + 500, PlayerPrefs.GetInt("highestScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
        Assert.Equal(0, Time.timeScale);

        // Level3 loads without clearing preferences, so its pay adds to level1's 1000 to reach
        // 3500, and with nothing dropped its expected total is the bonus plus 1200.
        Host.Load("level3");
        Run("click levelDescriptionOK", "enter Checkpoint", "enter Pickup", "wait 4.1", "enter Destination");
        // A cargo piece leaving the destination does not take the truck out of it.
        Find("Destination").SendMessage("OnTriggerExit", Script<Collider>("Cargo1"));
        Run("wait 2.1");
        Assert.Equal(3500, PlayerPrefs.GetInt("cash"));
        bonus = TimeBonus();
        Assert.Equal((bonus + 1200).ToString(), Text("levelCompletePanel.totalScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("level4"));
    }

    [Fact]
    public void Leaving_within_two_seconds_gives_nothing()
    {
        ReachDestination("level1");
        // One second inside, then out, then 1.5 s more: the delivery needs two unbroken seconds
        // inside, so nothing is paid.
        Run("enter Destination", "wait 1", "exit Destination", "wait 1.5");
        Assert.Equal(0, PlayerPrefs.GetInt("cash"));
        Assert.False(Shows("levelCompletePanel"));
    }

    [Fact]
    public void Arriving_after_the_time_ran_out_gives_nothing()
    {
        ReachDestination("level1");
        // 120 s outlasts the two-minute countdown, already about 4 s down, so the level has failed
        // before the truck arrives.
        Run("wait 120", "enter Destination", "wait 2.1");
        Assert.True(Shows("levelFailedPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("cash"));
        Assert.False(Shows("levelCompletePanel"));
    }

    [Fact]
    public void A_lower_total_keeps_the_highest_score()
    {
        ReachDestination("level1");
        // Set after loading, so the level compares its total against 99999 and keeps the saved
        // value.
        PlayerPrefs.SetInt("highestScore", 99999);
        Run("enter Destination", "wait 2.1");
        Assert.Equal("99999", Text("levelCompletePanel.highScore"));
        Assert.Equal(99999, PlayerPrefs.GetInt("highestScore"));
    }

    [Fact]
    public void Home_reload_and_next_load_their_scenes_and_hide_the_banner()
    {
        Start("level2");
        // Reload from the pause dialog loads the same level again with the banner hidden.
        Run("click levelDescriptionOK", "click Pause", "click Reload");
        Assert.Equal("level2", Application.loadedLevelName);
        Assert.False(AdsManager.Instance.bannerShown);

        // Level selection shows the banner again as it starts.
        Run("click levelDescriptionOK", "click Pause");
        // Checked through the output because level selection shows the banner again as it starts.
        Assert.Contains("banner hidden", Output("click PlayNextLevel"));
        Assert.Equal("LevelSelection", Application.loadedLevelName);

        Host.Load("level1");
        Run("click levelDescriptionOK", "click Pause", "click Home");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(AdsManager.Instance.bannerShown);
    }

    [Fact]
    public void The_sun_turns_at_its_speed_and_the_lights_switch()
    {
        Start("level1");
        Transform sun = Find("Sun").transform;
        Run("click levelDescriptionOK", "wait 10");
        // Ten seconds after OK the sun has turned 20 degrees about X.
        Assert.Equal(20, Degrees(2 * MathF.Atan2(sun.rotation.x, sun.rotation.w)), 1);
        // The script's own angle is set directly, and the next reading is taken 5 s later.
        Script<dayNight>("Sun").CurrentRotationx = 90;
        Run("wait 5");
        Assert.Equal(10, Degrees(2 * MathF.Atan2(sun.rotation.x, sun.rotation.w)), 1);

        // Each lights click flips the truck lights and the button sprite.
        Run("click LightsOnOff");
        Assert.True(Shows("Trucklights"));
        Assert.Equal("lightsOn", Find("lightsButton").GetComponent<Image>().sprite.name);
        Run("click LightsOnOff");
        Assert.False(Shows("Trucklights"));
        Assert.Equal("lightsOff", Find("lightsButton").GetComponent<Image>().sprite.name);
    }
}
