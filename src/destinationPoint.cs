/*
 * Finish trigger: when the Player enters, the car's rigidbody is made kinematic and LevelComplete
 * runs two seconds later. It pays out only if the player is still inside and the timer on t has
 * time left, then adds a per-scene cash reward to the saved "cash" and calls the game manager's
 * LevelComplete. instance is set by the first one to start.
 */
using UnityEngine;

public class destinationPoint : MonoBehaviour {

	public static destinationPoint instance;
    public GameObject t;


    public GameObject game_manager;
    public bool isTriggered;

	// Use this for initialization
	void Start () {
	
		if(instance == null)
		{
			instance = this;
		}
	}
	
	// Update is called once per frame
	void Update () {
      
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
        {
            isTriggered = true;

            // A kinematic body is no longer moved by physics, which holds the car still during the
            // wait.
            RCCCarControllerV2.instance.rigid.isKinematic = true;

            // Invoke runs on scaled time, so a timeScale of 0 holds this call back until time
            // resumes.
            Invoke("LevelComplete", 2f);
        }
	
	}

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Driving out within the two seconds clears the flag, so the delayed LevelComplete
            // does nothing.
            isTriggered = false;
        }

    }
    void LevelComplete()
	{
        if (isTriggered == true)
        {
            // Timer clamps its value at 0, so a zero here means time ran out and nothing is paid.
            if (t.GetComponent<Timer>().RemainingTime > 0)
            {
                // For example, finishing level3 with 1000 saved stores 3500; scene names outside
                // level1 to level8 add no cash but still complete.
                int cash = PlayerPrefs.GetInt("cash");

                if (Application.loadedLevelName == "level1")
                {
                    PlayerPrefs.SetInt("cash", cash + 1000);
                }
                else if (Application.loadedLevelName == "level2")
                {
                    PlayerPrefs.SetInt("cash", cash + 2000);
                }
                else if (Application.loadedLevelName == "level3")
                {
                    PlayerPrefs.SetInt("cash", cash + 2500);
                }
                else if (Application.loadedLevelName == "level4")
                {
                    PlayerPrefs.SetInt("cash", cash + 3000);
                }
                else if (Application.loadedLevelName == "level5")
                {
                    PlayerPrefs.SetInt("cash", cash + 4000);
                }
                else if (Application.loadedLevelName == "level6")
                {
                    PlayerPrefs.SetInt("cash", cash + 5000);
                }
                else if (Application.loadedLevelName == "level7")
                {
                    PlayerPrefs.SetInt("cash", cash + 6500);
                }
                else if (Application.loadedLevelName == "level8")
                {
                    PlayerPrefs.SetInt("cash", cash + 8000);
                }

                game_manager.GetComponent<game_Manager>().LevelComplete();

            }
        }
    }
}
