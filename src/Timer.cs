/*
 * Counts down from gameTime on the scaled clock, writes minutes, seconds and hundredths to three
 * texts each LateUpdate, starts the timer canvas Animator under ten seconds, and calls LevelFailed
 * once when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	float elapsed;

    float startTime;

	public float gameTime;
    public float RemainingTime;

    public Text mins;
    public Text secs;
    public Text MilliSecs;

    public GameObject CanvasTimer;
    public GameObject gameManager;

    public bool fail;

	// Use this for initialization
	void Start () {
        fail = false;
		startTime = Time.time;
            
    }

	void LateUpdate ()
	{
		// Time.time stops while timeScale is 0, so paused or frozen periods do not use up time.
		elapsed = Time.time - startTime;
		RemainingTime = gameTime - elapsed;

        if(RemainingTime < 10)
        {
            CanvasTimer.GetComponent<Animator>().enabled = true;
        }

		if (RemainingTime < 0) {
			RemainingTime = 0;
		}

        int mins = Mathf.FloorToInt(RemainingTime / 60);
        int secs = Mathf.FloorToInt(RemainingTime - (mins * 60));
        // For 75.678 seconds left: mins is 1, secs is 15, milliSec is 7567 minus 1500, or 6067,
        // and the % 100 below shows 67.
        int milliSec = Mathf.FloorToInt(RemainingTime * 100);
        milliSec = milliSec - (secs*100);

        this.mins.text = string.Format("{00:00}", mins);
        this.secs.text = string.Format("{00:00}", secs);
        this.MilliSecs.text = string.Format("{00:00}", milliSec % 100);

        // fail makes sure LevelFailed is called only on the first frame that time reaches zero.
        if(RemainingTime <= 0 && fail == false)
        {
            game_Manager.instance.LevelFailed();

            fail = true;
        }
	}
}
