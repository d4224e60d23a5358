/*
 * Respawns the player car. Respawn shows a confirmation panel, and sure hides it and moves the car
 * to the nearest entry of spawnPoints, lifted 1 unit and set to that point's Euler angles.
 * closepanel dismisses the panel without moving the car. The car is the object tagged Player,
 * found at start.
 */
using UnityEngine;

public class Playerrespawn : MonoBehaviour {


	public Transform[] spawnPoints;
	private float currentMinDistance;
	private float currentDistance;
	private Transform currentSpawnPoint;

	private Transform playerCar;
	private Quaternion rotation;
	private Vector3 respawnPosition;
	 public GameObject possurepanel;

	// Use this for initialization
	void Start () {

		currentSpawnPoint = spawnPoints[0];

		playerCar = GameObject.FindWithTag("Player").transform;



	}

	public void Respawn(){
		UIData._Instance.ShowAd ("noshow");
		possurepanel.SetActive (true);
	}

	public void sure(){
		UIData._Instance.hideAdBN ();
		possurepanel.SetActive (false);

		// Finds the spawn point nearest the car and moves the car there on the final index.
		for(int a =0; a < spawnPoints.Length; a++)
		{

			// Index 0 seeds the minimum, so spawnPoints needs at least one entry; a later point
			// replaces it only when strictly closer, so ties keep the earlier point.
			if(a == 0)
			{
				currentMinDistance = Vector3.Distance(spawnPoints[0].transform.position,playerCar.transform.position);
				currentSpawnPoint = spawnPoints[0];
			}
			else if(a > 0)
			{
				currentDistance = Vector3.Distance(spawnPoints[a].transform.position,playerCar.transform.position);
				if(currentDistance < currentMinDistance)
				{
					currentMinDistance = currentDistance;
					currentSpawnPoint = spawnPoints[a];
				}
			}
				if(a == (spawnPoints.Length-1))
				{
					// The 1 unit lift in y places the car just above the spawn point rather than
					// at it.
					respawnPosition = new Vector3(currentSpawnPoint.transform.position.x, currentSpawnPoint.transform.position.y+1f, currentSpawnPoint.transform.position.z);
					playerCar.transform.position = respawnPosition;
					rotation = Quaternion.Euler(currentSpawnPoint.transform.rotation.x, currentSpawnPoint.transform.rotation.y-30f, currentSpawnPoint.transform.rotation.z);
					playerCar.transform.rotation = rotation;
					playerCar.eulerAngles = new Vector3(currentSpawnPoint.eulerAngles.x, currentSpawnPoint.eulerAngles.y, currentSpawnPoint.eulerAngles.z);
					 

				}

		}



	}

	public void closepanel(){
		UIData._Instance.hideAdBN ();
		possurepanel.SetActive (false);
	}

}
