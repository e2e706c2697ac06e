/*
 * Settings screen: at Awake it writes "ON" for any missing MusicStatus or SoundStatus key, then
 * sets the button sprites and the music mute from those keys; MusicChange and SoundChange flip
 * them between "ON" and "OFF". AudioController and SoundsController read the same keys at their
 * own Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class audio : MonoBehaviour {

    public Button soundButton;
    public Button musicButton;

    public Sprite SoundOn;
    public Sprite SoundOff;
    public Sprite MusicOn;
    public Sprite MusicOff;
    public AudioSource MusicAudio;
    public AudioSource SoundAudio;

    void Awake()
    {
        // Writing defaults before reading means the checks below find "ON" on a first run instead
        // of no value.
        if (!PlayerPrefs.HasKey("MusicStatus"))
        {
            PlayerPrefs.SetString("MusicStatus", "ON");
        }
        if (!PlayerPrefs.HasKey("SoundStatus"))
        {
            PlayerPrefs.SetString("SoundStatus", "ON");
        }
        if (PlayerPrefs.GetString("MusicStatus") == "ON")
        {
            musicButton.image.sprite = MusicOn;
            MusicAudio.mute = false;
        }
        else if (PlayerPrefs.GetString("MusicStatus") == "OFF")
        {
            musicButton.image.sprite = MusicOff;
            MusicAudio.mute = true;

        }

        // Only the sprite follows the sound setting here; SoundAudio is not touched in this class.
        if (PlayerPrefs.GetString("SoundStatus") == "ON")
        {
            soundButton.image.sprite = SoundOn;
        }
        else if (PlayerPrefs.GetString("SoundStatus") == "OFF")
        {
            soundButton.image.sprite = SoundOff;

        }
       


    }


    public void MusicChange()
    {
        // Each call flips the saved string and the matching sprite; a value that is neither "ON"
        // nor "OFF" makes the call do nothing.
        if (PlayerPrefs.GetString("MusicStatus") == "ON")
        {
            PlayerPrefs.SetString("MusicStatus", "OFF");
            musicButton.image.sprite = MusicOff;
            MusicAudio.mute = true;
        }
        else if (PlayerPrefs.GetString("MusicStatus") == "OFF")
        {
            PlayerPrefs.SetString("MusicStatus", "ON");
            musicButton.image.sprite = MusicOn;
            MusicAudio.mute = false;
        }

    }

    public void SoundChange()
    {
        if (PlayerPrefs.GetString("SoundStatus") == "ON")
        {
            PlayerPrefs.SetString("SoundStatus", "OFF");
            soundButton.image.sprite = SoundOff;
        }
        else if (PlayerPrefs.GetString("SoundStatus") == "OFF")
        {

            PlayerPrefs.SetString("SoundStatus", "ON");
            soundButton.image.sprite = SoundOn;
        }
    }
}
