/*
 * Mutes or unmutes every AudioSource on this object once at Awake, following the saved
 * "MusicStatus" preference; any other stored value leaves mute as it is.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	AudioSource Audio1;
	public AudioSource[] ad1;

	void Awake()
	{
		ad1 = gameObject.GetComponents<AudioSource>();
		
		for (int q = 0; q < ad1.Length; q++)
		{
			if (PlayerPrefs.GetString("MusicStatus") == "ON")
			{
				ad1[q].mute = false;
			}else
				if (PlayerPrefs.GetString("MusicStatus") == "OFF")
				{
					ad1[q].mute = true;
				}
			
			    
        }
	}

	// Use this for initialization
	void Start () {

	}
}
