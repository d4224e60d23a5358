/*
 * Tracks an opponent car's lap and last checkpoint from trigger hits so RaceManager can rank it
 * against the player, reading the lap and checkpoint totals from the RaceManager object at start.
 * Checkpoint colliders are named by their number, which is parsed directly. Once the lap count
 * passes the total, the car is braked and its engine stopped.
 */
using UnityEngine;

public class OpponentScript : MonoBehaviour
{

	[HideInInspector]
	public int opponentLap = 1;
	public int opponentCheckPoint;
	int totalLaps = 1;
	int totalCheckPoints;
	GameObject raceManager;

	void Start()
	{
		raceManager = GameObject.Find ("RaceManager");
		totalCheckPoints = raceManager.GetComponent<RaceManager> ().totalCheckPoints;
		totalLaps = raceManager.GetComponent<RaceManager> ().totalLaps;
	}

	void OnTriggerEnter (Collider other) 
	{

		if (other.gameObject.tag == "CheckPoint" ||  other.gameObject.tag == "startingpoint" ||  other.gameObject.tag == "endingpoint") 
		{
			
			if (other.gameObject.name == "startcollider") {
				
				return;
			}
			opponentCheckPoint = int.Parse (other.gameObject.name);

			// Reaching the last checkpoint counts the lap and wraps the index to 0, as for the player.
			if (opponentCheckPoint == totalCheckPoints) {
				
				opponentLap ++;
				opponentCheckPoint = 0;

			}

			if(opponentLap > totalLaps)
			{
				gameObject.GetComponent<RCCCarControllerV2>().maxspeed = 0;
				gameObject.GetComponent<RCCCarControllerV2>().brakeInput = 1f;
				gameObject.GetComponent<RCCCarControllerV2>().Braking();
				gameObject.GetComponent<RCCCarControllerV2>().engineRunning = false;
			}
			
		}
		
	}
}
