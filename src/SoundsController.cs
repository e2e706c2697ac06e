/*
 * At Awake, mutes every AudioSource on this object when the saved "SoundStatus" is "OFF" and
 * unmutes them when it is "ON"; other values change nothing.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour {

	AudioSource Audio1;
	public AudioSource[] ad1;

	void Awake()
	{
		ad1 = gameObject.GetComponents<AudioSource>();

		for (int c = 0; c < ad1.Length; c++)
		{
			if (PlayerPrefs.GetString("SoundStatus") == "ON")
			{
				ad1[c].mute = false;
			}else
				if (PlayerPrefs.GetString("SoundStatus") == "OFF")
				{
					ad1[c].mute = true;
				}
		}
	}

	// Use this for initialization
	void Start () {

	}
}
