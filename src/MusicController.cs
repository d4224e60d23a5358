/*
 * Enables or disables this object's AudioSource at start from the saved MusicStatus; a missing or
 * other value leaves it unchanged.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {


   
    private AudioSource Music; 
	// Use this for initialization
	void Start () {
        print(PlayerPrefs.GetString("MusicStatus"));

        Music = gameObject.GetComponent<AudioSource>(); 
        if (PlayerPrefs.GetString("MusicStatus") == "ON")
        {
            this.Music.enabled = true;
        }
        else if (PlayerPrefs.GetString("MusicStatus") == "OFF")
        {
            this.Music.enabled = false;
        }

	}
	
}
