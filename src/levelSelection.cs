/*
 * Level select screen. Each frame it highlights every level whose unlock key is saved as 1.
 * SelectScene records the chosen scene name and shows the Next or Locked button based on that
 * level's key. DisplayLoading shows a loading image, requests an interstitial after 2 seconds and
 * loads the recorded scene after 4. game_Manager writes the unlock keys when a level is completed.
 * Escape returns to MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelSelection : MonoBehaviour {

    string CurrentLevel;

    public Button level1;
    public Button level2;
    public Button level3;
    public Button level4;
    public Button level5;
    public Button level6;
    public Button level7;
    public Button level8;

	/// <summary>
	/// glow[N] belongs to levelN, and indexes 2 to 8 are used here, so the array needs at least
	/// nine elements.
	/// </summary>
	public GameObject[] glow;

    public GameObject lockedButton;
    public GameObject NextButton;

    public Image LoadingDialogue;

	void Awake()
	{
		AdsManager.Instance.showBanner ();

		Time.timeScale = 1;

        // With this default, loading without calling SelectScene opens level1.
        CurrentLevel = "level1";
    }

    /// <summary>
    /// The saved keys are checked every frame, and highlights are only switched on here, never off.
    /// </summary>
    void Update()
    {
        if(PlayerPrefs.GetInt("level2") == 1)
        {
            glow[2].SetActive(true);
        }

        if (PlayerPrefs.GetInt("level3") == 1)
        {
            glow[3].SetActive(true);
        }

        if (PlayerPrefs.GetInt("level4") == 1)
        {
            glow[4].SetActive(true);
        }

        if (PlayerPrefs.GetInt("level5") == 1)
        {
            glow[5].SetActive(true);
        }

        if (PlayerPrefs.GetInt("level6") == 1)
        {
            glow[6].SetActive(true);
        }

        if (PlayerPrefs.GetInt("level7") == 1)
        {
            glow[7].SetActive(true);
        }
        if (PlayerPrefs.GetInt("level8") == 1)
        {
            glow[8].SetActive(true);
        }


        // The scene-name check limits this Escape handling to the LevelSelection scene.
        if(Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevelName == "LevelSelection")
        {
            Application.LoadLevel("MainMenu");
        }
    }

    /// <summary>
    /// levelName is a scene name such as "level3", which stays locked unless key "level3" holds 1;
    /// level1 is always open. An unknown name is still stored but leaves both buttons as they were.
    /// </summary>
    public void SelectScene(string levelName)
    {
        CurrentLevel = levelName;

        if(CurrentLevel == "level1")
        {
			NextButton.SetActive(true);
            lockedButton.SetActive(false);
        }
        else if (CurrentLevel == "level2")
        {
            if (PlayerPrefs.GetInt("level2") != 1)
            {
                NextButton.SetActive(false);
                lockedButton.SetActive(true);
            }
            else
            {
                NextButton.SetActive(true);
                lockedButton.SetActive(false);
            }
        }
        else if (CurrentLevel == "level3")
        {
            if (PlayerPrefs.GetInt("level3") != 1)
            {
                NextButton.SetActive(false);
                lockedButton.SetActive(true);
            }
            else
            {
                NextButton.SetActive(true);
                lockedButton.SetActive(false);
            }
        }
        else if (CurrentLevel == "level4")
        {
            if (PlayerPrefs.GetInt("level4") != 1)
            {
                NextButton.SetActive(false);
                lockedButton.SetActive(true);
            }
            else
            {
                NextButton.SetActive(true);
                lockedButton.SetActive(false);
            }
        }
        else if (CurrentLevel == "level5")
        {
            if (PlayerPrefs.GetInt("level5") != 1)
            {
                NextButton.SetActive(false);
                lockedButton.SetActive(true);
            }
            else
            {
                NextButton.SetActive(true);
                lockedButton.SetActive(false);
            }
        }
        else if (CurrentLevel == "level6")
        {
            if (PlayerPrefs.GetInt("level6") != 1)
            {
                NextButton.SetActive(false);
                lockedButton.SetActive(true);
            }
            else
            {
                NextButton.SetActive(true);
                lockedButton.SetActive(false);
            }
        }
        else if (CurrentLevel == "level7")
        {
            if (PlayerPrefs.GetInt("level7") != 1)
            {
                NextButton.SetActive(false);
                lockedButton.SetActive(true);
            }
            else
            {
                NextButton.SetActive(true);
                lockedButton.SetActive(false);
            }
        }
        else if (CurrentLevel == "level8")
        {
            if (PlayerPrefs.GetInt("level8") != 1)
            {
                NextButton.SetActive(false);
                lockedButton.SetActive(true);
            }
            else
            {
                NextButton.SetActive(true);
                lockedButton.SetActive(false);
            }
        }
        
    }

    public void DisplayLoading()
    {
        AdsManager.Instance.hideBanner();

        LoadingDialogue.gameObject.SetActive(true);

        // Both delays use scaled time, which is why timeScale is set to 1 at the end of this
        // method; the ad at 2 seconds comes before the load at 4.
        Invoke("LoadLevel", 4);

        Invoke("LoadAd", 2);

        Time.timeScale = 1;
    }

    public void LoadLevel()
    {
        // CurrentLevel must name a scene included in the build for this load to work.
        Application.LoadLevel(CurrentLevel);
    }

    public void Back()
    {
        AdsManager.Instance.hideBanner();

        Application.LoadLevel("MainMenu");
    }

    void LoadAd()
	{
		AdsManager.Instance.ShowInterstitail ();
	}
}
