/*
 * Tracks the player's lap and checkpoint from trigger hits, updates the lap label on RaceManager,
 * and calls RaceManager.RaceEnd once the lap count passes the total. It keeps the start collider
 * solid until the starting point is crossed. It shows a wrong-direction image when checkpoints
 * come out of order, and schedules the finish and lap images with Invoke.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    [HideInInspector]
    public int playerLap = 1;
    [HideInInspector]
    public int playerCheckPoint;

    int totalLaps = 1;
    int totalCheckPoints;
    GameObject startcollider;
    int currentCheckpt;
    public GameObject WrongDirectionImage;

    GameObject raceManager;
    public GameObject finalcube;
    public GameObject lapeimage;

    void Start()
    {

        // Fires once after 15 seconds; lapImage shows the lap image only in the Practice scene.
        Invoke("lapImage", 15f);

        startcollider = GameObject.Find("startcollider");
        raceManager = GameObject.Find("RaceManager");
        raceManager.GetComponent<RaceManager>().currentLapText.text = playerLap + "";
        totalLaps = raceManager.GetComponent<RaceManager>().totalLaps;
        totalCheckPoints = raceManager.GetComponent<RaceManager>().totalCheckPoints;


    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "CheckPoint" || other.gameObject.tag == "startingpoint" || other.gameObject.tag == "endingpoint")
        {
            // Touching the start collider itself makes it solid and ends handling, so it never
            // counts as a checkpoint.
            if (other.gameObject.name == "startcollider")
            {
                other.gameObject.GetComponent<BoxCollider>().isTrigger = false;
                return;
            }

            // Crossing the starting point makes the start collider an active trigger again so the
            // car can pass it; the ending point deactivates it.
            if (other.gameObject.tag == "startingpoint")
            {
                startcollider.gameObject.GetComponent<BoxCollider>().isTrigger = true;
                startcollider.SetActive(true);
            }
            if (other.gameObject.tag == "endingpoint")
            {
                startcollider.SetActive(false);
            }

            playerCheckPoint = int.Parse(other.gameObject.name);
            if (playerCheckPoint == totalCheckPoints)
            {
                print("here");
                // On the lap before the last, for example lap 2 when totalLaps is 3, the finish
                // image is scheduled for 5 seconds and the lap image is hidden.
                if (playerLap == totalLaps - 1)
                {
                    Invoke("ActivateFinishImage", 5);
                    lapeimage.SetActive(false);
                }

                playerLap++;

                finalcube.SetActive(false);
                Invoke("deactive", 2);

                Invoke("ActivateFinishImage", 20);
                // Wraps to 0 like the opponents, so cars that have passed the line compare fairly.
                playerCheckPoint = 0;

                if (playerLap <= totalLaps)
                {
                    raceManager.GetComponent<RaceManager>().currentLapText.text = playerLap + "";
                }
            }

            if (playerLap > totalLaps)
            {
                raceManager.GetComponent<RaceManager>().RaceEnd();
            }
            // A checkpoint number at or above the tracked one counts as forward and hides the
            // warning, while a lower number shows it. With 10 checkpoints, once the tracker holds
            // 9, hitting 9 or 10 resets it to 0, so checkpoint 1 of the next lap still counts as
            // forward.
            if (currentCheckpt <= int.Parse(other.gameObject.name))
            {
                if (currentCheckpt == totalCheckPoints - 1)
                {
                    currentCheckpt = 0;

                }
                else
                {
                    currentCheckpt = int.Parse(other.gameObject.name);
                }
                print(currentCheckpt);

                if (WrongDirectionImage.activeInHierarchy == true)
                {
                    WrongDirectionImage.SetActive(false);
                }
            }
            else
            {
                if (WrongDirectionImage.activeInHierarchy == false)
                {
                    WrongDirectionImage.SetActive(true);
                    print("here");
                }
                currentCheckpt = int.Parse(other.gameObject.name);
            }

        }
    }

    void deactive()
    {
        finalcube.SetActive(true);
    }
    public void ActivateFinishImage()
    {
        raceManager.GetComponent<RaceManager>().finishimg.SetActive(true);
    }
  public  void lapImage()
    {
        if(Application.loadedLevelName == "Practice")
        {
        lapeimage.SetActive(true);
    }
}
}
