/*
 * Drives the main menu. Start resets global volume and the race flag, and hides the quit and
 * settings panels. Each button handler toggles which panels show, asks UIData to show or hide ads,
 * and plays a click sound when SoundStatus is ON or not yet set. The buy handler asks UIData to
 * start a purchase, and UIData later calls buysuccess, which records the ad removal and hides the
 * buy button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MenuController : MonoBehaviour {

	public GameObject Qpanal;
	public GameObject RCCCanvas;
	public GameObject Settingcanvas;

	public GameObject menu;
	public GameObject title;

	public AudioClip btnsound;
    public GameObject buyBtn;
	void Awake () {
		
	}
	// Use this for initialization
	void Start () {


        AudioListener.volume = 1;

		// RaceManager.next sets this static flag to true before loading level selection, and it is
		// cleared here so it only holds right after a race.
		RaceManager.fromGamePlay = false;

        Qpanal.SetActive(false);
        Settingcanvas.SetActive(false);
	

	}
	
	// Update is called once per frame
	void Update () {

	}

    public void Play()
    {
		UIData._Instance.ShowAd ("noshow");
        // An empty string means the key was never saved, so sound counts as on by default,
        // matching audio.Awake, which stores ON for a missing key.
        if (PlayerPrefs.GetString("SoundStatus") == "ON" || PlayerPrefs.GetString("SoundStatus") == string.Empty)
        {
            GetComponent<AudioSource>().PlayOneShot(btnsound, 5);

        }
       
        Application.LoadLevel("levelselection");


    }

    public void Quit()
    {

		UIData._Instance.ShowAd ("noshow");        
        Qpanal.SetActive(true);
        title.SetActive(false);
        menu.SetActive(false);

        if (PlayerPrefs.GetString("SoundStatus") == "ON" || PlayerPrefs.GetString("SoundStatus") == string.Empty)
        {
            GetComponent<AudioSource>().PlayOneShot(btnsound, 5);
        }

        
    }
	    public void QuitYes()
    {
		GetComponent<AudioSource>().PlayOneShot(btnsound, 5);
        Application.Quit();

    }
    public void QuitNo()
    {
        Qpanal.SetActive(false);
        title.SetActive(true);
        menu.SetActive(true);

        if (PlayerPrefs.GetString("SoundStatus") == "ON" || PlayerPrefs.GetString("SoundStatus") == string.Empty)
        {
            GetComponent<AudioSource>().PlayOneShot(btnsound, 5);
        }

       

    }

public void setting(){		
		UIData._Instance.ShowAd ("noshow");   
		Settingcanvas.SetActive (true);
        menu.SetActive(false);
        if (PlayerPrefs.GetString("SoundStatus") == "ON" || PlayerPrefs.GetString("SoundStatus") == string.Empty)
        {
            GetComponent<AudioSource>().PlayOneShot(btnsound, 5);
        }
}

public void back_setting(){
	UIData._Instance.ShowAd ("noshow");
		Settingcanvas.SetActive (false);
        menu.SetActive(true);
        if (PlayerPrefs.GetString("SoundStatus") == "ON" || PlayerPrefs.GetString("SoundStatus") == string.Empty)
        {
            GetComponent<AudioSource>().PlayOneShot(btnsound, 5);
        }
}
public void buy(){
    print("支付");
    UIData._Instance.buyshow ("removeads");
}

//支付成功显示
public void buysuccess(string pid){
	// Only the removeads product is handled: the PlayerPrefs key ads is set to 1 and the buy
	// button is hidden.
	if (pid == "removeads") {
		PlayerPrefs.SetInt ("ads", 1);
		buyBtn.SetActive (false);
	}
}

}
