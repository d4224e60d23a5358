// Stand-in for the car controller asset: only the members that OpponentScript uses; no wheel physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	public float maxspeed = 220f;
	public float brakeInput;
	public bool engineRunning = true;

	public void Braking () {
		print (name + " brakes");
	}
}
