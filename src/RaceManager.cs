/*
 * Runs a race scene. At start it resets time scale and volume, schedules the finish image (150
 * seconds in Level5, 30 elsewhere) and caches the player. Each LateUpdate recomputes the player's
 * place from the lap and checkpoint fields that PlayerScript and OpponentScript keep. PlayerScript
 * calls RaceEnd, which uses that place and the scene name to show the cleared or failed panel. The
 * other public methods are UI handlers that pause, resume, reload or leave the scene and show or
 * hide ads through UIData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RaceManager : MonoBehaviour
{
	


	public Text positionText;
	public Text currentLapText; 
	public Text totalLapText;
 
	private int totalOpponents; 
	private int overtakes;
	private int pickups;
	
   public int totalLaps = 1;
	public  int totalCheckPoints;
	
	private GameObject totalCash;
	private GameObject overtakecash;
	private GameObject missionrewardtext;
	
	public GameObject[] boostPickups;
	private GameObject playerVehicle;
	public GameObject[] opponentVehicles;
	/// <summary>
	/// One flag per opponent, so exactly three opponents are supported; true means the player is
	/// counted as ahead of that one.
	/// </summary>
	private bool[] opponentLogicBool = new bool[] { false, false, false };
	
	/// <summary>
	/// Starts at 4 and moves by one each time the player passes or falls behind an opponent; it is
	/// kept within 1 and totalOpponents + 1.
	/// </summary>
	int position = 4;
	public GameObject levelclearpanel;
    public GameObject levelfailedpanel;
    public GameObject levelpaused;
	public GameObject GameplayCanvas;
	public bool LC = false;
	public bool LF = false;

	public GameObject objectvePnl;
	/// <summary>
	/// Static so it survives scene loads; next sets it true before loading level selection, and
	/// MenuController.Start sets it false.
	/// </summary>
	public static bool fromGamePlay = false;
	public GameObject finishimg;
	public GameObject mainsurepanel;
	public GameObject restartsurepanel;

	// Use this for initialization
	void Start () {

        UIData._Instance.ShowAd ("noshow");
		Time.timeScale = 1f;
		AudioListener.volume = 1;
		if (Application.loadedLevelName!="Level5") {
			Invoke ("ActivateFinishImage", 30);
		}
		if (Application.loadedLevelName=="Level5")
		{
			Invoke ("ActivateFinishImage", 150);
		}
		// Sets the upper bound on position and the denominator shown in positionText.
		totalOpponents = opponentVehicles.Length;
		totalLapText.text = "/"+totalLaps;
		playerVehicle = GameObject.FindWithTag("Player");
	}
	
	
	// Update is called once per frame
	void Update () {

	}
	
	void LateUpdate() 
	{
		
		for(int i =0; i < opponentVehicles.Length; i++)
		{
			
			// The player is ahead when on a later lap, or on the same lap with a higher checkpoint
			// number; both scripts wrap the checkpoint to 0 at the line, so numbers compare within
			// one lap.
			if((playerVehicle.GetComponent<PlayerScript>().playerCheckPoint > opponentVehicles[i].GetComponent<OpponentScript>().opponentCheckPoint 
			    && playerVehicle.GetComponent<PlayerScript>().playerLap == opponentVehicles[i].GetComponent<OpponentScript>().opponentLap)
			   || playerVehicle.GetComponent<PlayerScript>().playerLap > opponentVehicles[i].GetComponent<OpponentScript>().opponentLap)
			{
				// The flag makes each overtake count once; without it, position would drop every
				// frame the player stays ahead.
				if(opponentLogicBool[i] == false)
				{
					if(position > 1)
					{
						position --;
						overtakes++;
						
					}
					opponentLogicBool[i] = true;
				}
				
			}
			else
			{
				// A tie leaves the flag and position unchanged, so drawing level with a passed
				// opponent does not lose the place.
				if(playerVehicle.GetComponent<PlayerScript>().playerCheckPoint == opponentVehicles[i].GetComponent<OpponentScript>().opponentCheckPoint 
				   && playerVehicle.GetComponent<PlayerScript>().playerLap == opponentVehicles[i].GetComponent<OpponentScript>().opponentLap)
				{
					continue;
				}
				if(opponentLogicBool[i] == true)
				{
					// With 3 opponents and position 2, falling behind one of them gives 3, shown
					// as 3/4.
					if(position < totalOpponents+1)
					{
						position ++;
					}
					opponentLogicBool[i] = false;
				}
			}
		}
		positionText.text = position +"/"+(totalOpponents+1);

	}

	public void RaceEnd () {
        // Increments endRaceAds and resets it to 0 when it reaches 1; either branch only prints.
        PlayerPrefs.SetInt("endRaceAds", PlayerPrefs.GetInt("endRaceAds") + 1);

        if (PlayerPrefs.GetInt("endRaceAds") == 1)
        {
            print("show video ads");
            PlayerPrefs.SetInt("endRaceAds", 0);
        }
        else     
        {
            print("show admob ads");
        }





		// Outcome by place and scene: first place clears every listed scene, second fails Level7
		// and Level8, third fails Level5 to Level8, and fourth fails Level3 to Level8. Level1,
		// Level2 and Practice clear at every place, and an unlisted scene does nothing.
		switch (position) {
		case 1:

			switch (Application.loadedLevelName) {
			case "Level1":
				LevelCleared ();
				break;
			case "Level2":
				LevelCleared ();
				break;
			case "Level3":
				LevelCleared ();
				break;
			case "Level4":
				LevelCleared ();
				break;
			case "Level5":
				LevelCleared ();
				break;
			case "Level6":
				LevelCleared ();
				break;
			case "Level7":
				LevelCleared ();
				break;
			case "Level8":
				LevelCleared ();
				break;


            case "Practice":
                LevelCleared();
                break;
                
              
        
                
			}

			break;
		case 2:
			switch (Application.loadedLevelName) {
			case "Level1":
				LevelCleared ();
				break;
			case "Level2":
				LevelCleared ();
				break;
			case "Level3":
				LevelCleared ();
				break;
			case "Level4":
				LevelCleared ();
				break;
			case "Level5":
				LevelCleared ();
				break;
			case "Level6":
				LevelCleared ();
				break;


            case "Practice":
                LevelCleared();
                break;

			case "Level7":
				LevelFailed ();
				break;
			case "Level8":
				LevelFailed ();
				break;

			}
			break;
		case 3:
			switch (Application.loadedLevelName) {
			case "Level1":
				LevelCleared ();
				break;
			case "Level2":
				LevelCleared ();
				break;
			case "Level3":
				LevelCleared ();
				break;
			case "Level4":
				LevelCleared ();
				break;

			case "Level5":
				LevelFailed ();
				break;
			case "Level6":
				LevelFailed ();
				break;
			case "Level7":
				LevelFailed ();
				break;
			case "Level8":
				LevelFailed ();
				break;

            case "Practice":
                LevelCleared();
                break;

			}
			break;
		case 4:
			switch (Application.loadedLevelName) {
			case "Level1":
				LevelCleared ();
				break;
			case "Level2":
				LevelCleared ();
				break;
             
            case "Practice":
                LevelCleared();
                break;


			case "Level3":
				LevelFailed ();
				break;
			case "Level4":
				LevelFailed ();
				break;
			case "Level5":
				LevelFailed ();
				break;
			case "Level6":
				LevelFailed ();
				break;
			case "Level7":
				LevelFailed ();
				break;
			case "Level8":
				LevelFailed ();
				break;
			}
			break;
		}
	}
	
	void LevelCleared() {

        PlayerPrefs.SetInt("levelcleared", PlayerPrefs.GetInt("levelcleared") + 1);

        if (PlayerPrefs.GetInt("levelcleared") == 1)
        {
            print("show video ads");
            PlayerPrefs.SetInt("levelcleared", 0);
        }
        else
        {
            print("show admob ads");
        }






     
		levelclearpanel.SetActive(true);
		AudioListener.volume = 0f;
		GameplayCanvas.SetActive (false);
		// Time scale 0 freezes physics and Invoke timers behind the panel; resume and the next
		// RaceManager.Start set it back to 1.
		Time.timeScale = 0f;
		// Stores the number of the cleared LevelN scene, for example 3 in Level3; Practice stores
		// nothing.
		for (int i = 1; i <=8; i++) {
			if (Application.loadedLevelName == "Level"+i) {
				Debug.LogError ("No need");
				PlayerPrefs.SetInt ("LevelCleared", i);
			}		
		}

		// completed keeps the highest build index cleared, so replaying an earlier level never
		// lowers it.
		if (PlayerPrefs.GetInt ("completed") < Application.loadedLevel) {
			PlayerPrefs.SetInt ("completed", Application.loadedLevel);
		}

	}


   public void LevelFailed() {

		UIData._Instance.ShowAd ("noshow");    
		levelfailedpanel.SetActive(true);
        AudioListener.volume = 0f;
        GameplayCanvas.SetActive(false);
        Time.timeScale = 0f;
		


	}
	public void NextBtn(){
		UIData._Instance.ShowAd ("noshow");
		 
		Application.LoadLevel ("Levelselection");
		Application.LoadLevel (0);
		Time.timeScale = 1f;
	}

	public void pause(){

		UIData._Instance.ShowAd ("noshow");
		levelpaused.SetActive(true);
		AudioListener.volume = 0;
		GameplayCanvas.SetActive(false);
		Time.timeScale = 0f;

	}	
	public void resume(){

		UIData._Instance.ShowAd ("noshow");
		levelpaused.SetActive(false);
		GameplayCanvas.SetActive(true);
		AudioListener.volume = 1;
		Time.timeScale = 1f;

	}

	public void home(){
        UIData._Instance.ShowAd("show");
		mainsurepanel.SetActive(true);

	}
	public void mainsure(){
		UIData._Instance.hideAdBN ();
		mainsurepanel.SetActive(false);
		SceneManager.LoadScene ("Mainmenu");
		AudioListener.volume= 1;
	}

	public void next(){
		UIData._Instance.ShowAd ("noshow");
		fromGamePlay = true;
		Application.LoadLevel ("levelselection");

	}

	public void restart(){
        UIData._Instance.ShowAd("show");
		restartsurepanel.SetActive(true);
	}
	public void restartsure(){
		UIData._Instance.hideAdBN ();
		restartsurepanel.SetActive(false);
		Application.LoadLevel (Application.loadedLevel);
		AudioListener.volume = 1;
	}
	/// <summary>
	/// Hides whichever panel the UI event passes in; inside this method the parameter shadows the
	/// component's own gameObject property.
	/// </summary>
	public void closepanel(GameObject gameObject){
		UIData._Instance.hideAdBN ();
		gameObject.SetActive (false);
	}
	public void home1(){
		Application.LoadLevel ("levelselection");
		AudioListener.volume = 1;
	}
	void ActivateFinishImage(){
		finishimg.SetActive (true);
	}
	public void okbtn(){
		UIData._Instance.hideAdBN ();

		objectvePnl.SetActive (false);
		// Removing the Rigidbody constraints releases the opponents at indexes 0 to 2, so
		// opponentVehicles needs at least three entries.
		opponentVehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		opponentVehicles[1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		opponentVehicles[2].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

	}

	public static bool startTimer = false;

}
