/*
 * Runs one gameplay scene. Play is frozen at timeScale 0 behind a description panel until
 * levelDescriptionOK is called. The Escape key or buttons pause and resume. LevelComplete and
 * LevelFailed freeze time, swap the main canvas for a result panel and fill its texts. The static
 * isAds flag stops the banner from being requested again while a panel that already showed it
 * stays open, and it is cleared whenever the banner is hidden. Completion scores a time bonus, a
 * penalty for dropped goods and a per-scene reward, updates the saved high score and unlocks the
 * next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class game_Manager : MonoBehaviour {

    /// <summary>
    /// The first manager to start sets this, and Timer calls LevelFailed through it.
    /// </summary>
    public static game_Manager instance;

    public GameObject mainCanvas;

    public GameObject pauseDialog;

    public GameObject levelCompletePanel;
    public GameObject levelFailedPanel;

    public GameObject levelDescriptionPanel;

    public GameObject timer;

    public Text containedObjects;
    public int totalObjects;

    public GameObject totalScore;
    public GameObject HighestScore;
    public GameObject timeBonusText;
    public GameObject itemsLostText;

    public int timeBonus;

    public GameObject GamePlayPanel;

    int levelReward;

    int objectsDropped;

    public static bool isAds;

    bool isLevelComplete;
    bool isLevelFailed;

    bool ispause;

	bool islevelDiscription;

    bool levelFailedAd;

	/// <summary>
	/// timeScale carries over between scene loads, and the panels that load scenes leave it at 0,
	/// so it is reset here before Start freezes it again.
	/// </summary>
	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1;
	}

	void Start()
	{
        // isAds is static, so it keeps its value across scene loads unless it is reset here.
        isAds = false;

        if (instance == null)
        {
            instance = this;
        }

        isLevelComplete = false;
        isLevelFailed = false;
        ispause = false;
        levelFailedAd = false;


        islevelDiscription = true;
        // Gameplay stays frozen until the player confirms the description panel through
        // levelDescriptionOK.
        Time.timeScale = 0;

		// For any other scene name, levelReward stays 0.
		if(Application.loadedLevelName == "level1")
		{
			levelReward = 500;
		}
        else if (Application.loadedLevelName == "level2")
        {
            levelReward = 800;
        }
        else if (Application.loadedLevelName == "level3")
        {
            levelReward = 1200;
        }
        else if (Application.loadedLevelName == "level4")
        {
            levelReward = 2000;
        }
        else if (Application.loadedLevelName == "level5")
        {
            levelReward = 2400;
        }
        else if (Application.loadedLevelName == "level6")
        {
            levelReward = 2900;
        }
        else if (Application.loadedLevelName == "level7")
        {
            levelReward = 3600;
        }
        else if (Application.loadedLevelName == "level8")
        {
            levelReward = 4500;
        }
	}

    void Update()
    {
        // Escape resumes when paused; otherwise it pauses only after the description is dismissed.
        // Pause also needs timeScale to be 1, so it does nothing while a result panel has frozen
        // time.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (ispause == true)
            {
				Resume();
            }else
				if(ispause == false &&  islevelDiscription == false)
				{
					Pause();
				}
        }
    }


    public void Pause()
    {
		if (islevelDiscription == false) {
			if (Time.timeScale == 1) {
				mainCanvas.SetActive (false);
				Time.timeScale = 0;

				pauseDialog.SetActive (true);

				ispause = true;

				// The banner and the second ad call are requested only if no open panel has
				// requested them yet.
				if (isAds == false) {
					AdsManager.Instance.showBanner ();

					AdsManager.Instance.showHeyzapUnity ();
				}

				isAds = true;

			}
		}
    }

    public void Resume()
    {
        mainCanvas.SetActive(true);

        Time.timeScale = 1;

        pauseDialog.SetActive(false);

        ispause = false;

        // Resume always hides the banner and clears isAds, so the next pause shows ads again.
        AdsManager.Instance.hideBanner();

        isAds = false;
    }

    public void LevelComplete()
    {
        if(isLevelComplete == false)
        {
            isLevelComplete = true;
        }

        mainCanvas.SetActive(false);

        Time.timeScale = 0;

        levelCompletePanel.SetActive(true);

        // This runs after the panel is activated because the stats method finds its texts with
        // FindGameObjectWithTag, which returns only active objects.
        LevelCompleteCalculateStats();

        if(isAds == false)
        {
            AdsManager.Instance.showBanner();

            AdsManager.Instance.showUnityAdmob();

        }

        isAds = true;
    }

    public void LevelFailed()
    {
        if(isLevelFailed == false)
        {
            isLevelFailed = true;
        }

        mainCanvas.SetActive(false);

        levelFailedPanel.SetActive(true);

        // As in LevelComplete, the panel must be active first so its tagged texts can be found.
        LevelFailedCalculateStats();

        Time.timeScale = 0;

        if (isAds == false)
        {
            AdsManager.Instance.showBanner();

            AdsManager.Instance.showUnityHeyzap();
        }

        isAds = true;

    }

    public void Home()
    {
        Application.LoadLevel("MainMenu");

        AdsManager.Instance.hideBanner();

        isAds = false;
    }

    public void Reload()
    {
        AdsManager.Instance.hideBanner();

        isAds = false;

        Application.LoadLevel(Application.loadedLevel);
    }

    public void PlayNextLevel()
    {
        // This loads scene build index 1, not a scene worked out from the current level.
        Application.LoadLevel(1);

        AdsManager.Instance.hideBanner();
        isAds = false;
    }

	public void levelDescriptionOK()
	{
        GamePlayPanel.SetActive(true);
        timer.SetActive(true);

		// Restoring timeScale here lets Timer's scaled clock start counting.
		Time.timeScale = 1;

		mainCanvas.SetActive(true);

		levelDescriptionPanel.SetActive(false);

		islevelDiscription = false;
	}

    public void LevelCompleteCalculateStats()
    {
        HighestScore = GameObject.FindGameObjectWithTag("highScore");
        this.totalScore = GameObject.FindGameObjectWithTag("totalScore");
        timeBonusText = GameObject.FindGameObjectWithTag("timeBonus");
        itemsLostText = GameObject.FindGameObjectWithTag("itemsLost");

        // The cast binds before the multiply: 37.9 seconds left gives 37 times 50, which is 1850.
        timeBonus = (int)timer.GetComponent<Timer>().RemainingTime * 50;

        timeBonusText.GetComponent<Text>().text = timeBonus.ToString();

        // Each piece counted in goodsGravity.itemsDropped costs 50 points.
        int itemsLost = (goodsGravity.itemsDropped) * -50;

        itemsLostText.GetComponent<Text>().text = goodsGravity.itemsDropped.ToString();

        // For example, level2 with 37.9 seconds left and 2 drops gives 1850 minus 100 plus 800,
        // which is 2550.
        int totalScore = (timeBonus)+ (itemsLost) + levelReward;

        this.totalScore.GetComponent<Text>().text = totalScore.ToString();

        // GetInt returns 0 for a missing key, so the first result is always saved, and a tie is
        // written again.
        if(PlayerPrefs.GetInt("highestScore") <= totalScore)
        {
            PlayerPrefs.SetInt("highestScore", totalScore);

            HighestScore.GetComponent<Text>().text = PlayerPrefs.GetInt("highestScore").ToString();
        }
        else
        {
            print("---------");
            HighestScore.GetComponent<Text>().text = PlayerPrefs.GetInt("highestScore").ToString();

        }

        //level Unlock

        if(Application.loadedLevelName == "level1")
        {
            // Finishing levelN writes 1 under key level(N+1), which levelSelection reads to unlock
            // and highlight it; finishing level8 unlocks nothing.
            PlayerPrefs.SetInt("level2",1);
        }
        else if (Application.loadedLevelName == "level2")
        {
            PlayerPrefs.SetInt("level3", 1);
        }
        else if (Application.loadedLevelName == "level3")
        {
            PlayerPrefs.SetInt("level4", 1);
        }
        else if (Application.loadedLevelName == "level4")
        {
            PlayerPrefs.SetInt("level5", 1);
        }
        else if (Application.loadedLevelName == "level5")
        {
            PlayerPrefs.SetInt("level6", 1);
        }
        else if (Application.loadedLevelName == "level6")
        {
            PlayerPrefs.SetInt("level7", 1);
        }
        else if (Application.loadedLevelName == "level7")
        {
            PlayerPrefs.SetInt("level8", 1);
        }
    }

    public void LevelFailedCalculateStats()
    {
        HighestScore = GameObject.FindGameObjectWithTag("highScore");
        totalScore = GameObject.FindGameObjectWithTag("totalScore");
        timeBonusText = GameObject.FindGameObjectWithTag("timeBonus");
        itemsLostText = GameObject.FindGameObjectWithTag("itemsLost");

        // A failed run earns no score, so the score texts show "-" while the saved high score is
        // still shown.
        timeBonusText.GetComponent<Text>().text = "-";
        itemsLostText.GetComponent<Text>().text = "-";
        totalScore.GetComponent<Text>().text = "-";

        HighestScore.GetComponent<Text>().text = PlayerPrefs.GetInt("highestScore").ToString();

    }

}
