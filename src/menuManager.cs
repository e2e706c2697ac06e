/*
 * Main menu. Escape and the buttons move between the menu, a quit confirmation and a settings
 * dialog, tracked by isQuit and isSetting. The static isAds flag stops the banner and ads from
 * being requested again while a dialog that showed them stays open, and it is cleared whenever the
 * banner is hidden. Opening settings freezes timeScale at 0, and closing it restores 1.
 */
using UnityEngine;

public class menuManager : MonoBehaviour {

    public GameObject closeDialog;
    public GameObject settingDialog;

    public bool isQuit;
    public bool isSetting;
    public GameObject mainmenu;

    public static bool isAds;

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Time.timeScale = 1;

        print("Showing Banner on Awake");

    }

    // Use this for initialization
    void Start () {

        // isAds is static, so it is reset here in case it was left set before the scene loaded.
        isAds = false;

        isSetting = false;
        isQuit = false;

    }
	
	// Update is called once per frame
	void Update () {

        // The else chain lets one Escape press take only one path: it opens the quit dialog only
        // in MainMenu with no dialog open, closes an open quit dialog, or closes settings in any
        // scene.
        if(Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName == "MainMenu" && isQuit == false && isSetting == false)
        {
            print("closeeeeeeeeeee");
            closeDialog.SetActive(true);
            mainmenu.SetActive(false);

            isQuit = true;

            if (isAds == false)
            {
                AdsManager.Instance.showBanner();
                AdsManager.Instance.showHeyzapUnity();
            }

            isAds = true;
        }else
            if(Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName == "MainMenu" && isQuit == true)
            {
                print("opennnn");
                closeDialog.SetActive(false);
                mainmenu.SetActive(true);

                isQuit = false;

                AdsManager.Instance.hideBanner();

                isAds = false;

        }else
            if(Input.GetKeyDown(KeyCode.Escape) && isSetting == true && isQuit == false)
            {
                settingDialog.SetActive(false);
                mainmenu.SetActive(true);
                isSetting = false;

                // Closing settings with Escape restores the timeScale that Setting froze, just as
                // SettingBack does.
                Time.timeScale = 1;

                AdsManager.Instance.hideBanner();

                isAds = false;
        }
    }

    public void Play()
    {
        Application.LoadLevel("LevelSelection");
    }

    public void Share()
    {
        SocialNetworks.ShareURL("Chained Heavy Tractor Cargo Bus Simulator",  "https://play.google.com/store/apps/details?id=com.example.games.tractor.chained");
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    /// <summary>
    /// Freezing timeScale here stops any scaled-time logic in the scene while settings are open.
    /// </summary>
    public void Setting()
    {
        isSetting = true;
        settingDialog.SetActive(true);
        mainmenu.SetActive(false);

        Time.timeScale = 0;

        if (isAds == false)
        {
            AdsManager.Instance.showBanner();
        }

        isAds = true;

    }

    public void SettingBack()
    {
        isSetting = false;
        mainmenu.SetActive(true);
        settingDialog.SetActive(false);

        Time.timeScale = 1;

        AdsManager.Instance.hideBanner();

        isAds = false;
    }

    /// <summary>
    /// This matches the Escape path that opens the quit dialog, so the two stay in step through
    /// isQuit and isAds.
    /// </summary>
    public void Exit()
    {
        closeDialog.SetActive(true);
        mainmenu.SetActive(false);

        isQuit = true;

        if(isAds == false)
        {
            AdsManager.Instance.showBanner();

            AdsManager.Instance.showHeyzapUnity();
        }

        isAds = true;
    }

    public void Yes()
    {
        // Application.Quit has no effect in the editor, only in a built player.
        Application.Quit();
    }

    /// <summary>
    /// This matches the Escape path that closes the quit dialog, hiding the banner and clearing
    /// isAds.
    /// </summary>
    public void No()
    {
        isQuit = false;
        mainmenu.SetActive(true);
        closeDialog.SetActive(false);

        AdsManager.Instance.hideBanner();

        isAds = false;
    }


}
