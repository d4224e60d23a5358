/*
 * Manages the music and sound toggle buttons. Awake saves ON for a missing MusicStatus or
 * SoundStatus, then shows the matching sprites and enables or disables the music source.
 * MusicChange and SoundChange flip the saved value between ON and OFF and update the sprite.
 * MenuController reads SoundStatus before each click sound, while the music setting is applied
 * directly to MusicAudio.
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

    void Awake() {

        // Defaulting both keys before reading them means the branches below find ON on a fresh
        // install.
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
            MusicAudio.enabled = true;
        }
        else if (PlayerPrefs.GetString("MusicStatus") == "OFF")
        {
            musicButton.image.sprite = MusicOff;
            MusicAudio.enabled = false;
        }


        if (PlayerPrefs.GetString("SoundStatus") == "ON")
        {
            soundButton.image.sprite = SoundOn;
        }
        else if (PlayerPrefs.GetString("SoundStatus") == "OFF")
        {
            soundButton.image.sprite = SoundOff;
        }
    }

    void Start() {

        print(AudioListener.volume);
    }

    public void MusicChange()
    {
        // A value other than ON or OFF matches neither branch, so the toggle does nothing.
        if (PlayerPrefs.GetString("MusicStatus") == "ON")
        {
            PlayerPrefs.SetString("MusicStatus", "OFF");
            musicButton.image.sprite = MusicOff;
            MusicAudio.enabled = false;
        }
        else if (PlayerPrefs.GetString("MusicStatus") == "OFF")
        {
            PlayerPrefs.SetString("MusicStatus", "ON");
            musicButton.image.sprite = MusicOn;
            MusicAudio.enabled = true;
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
