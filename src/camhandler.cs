using UnityEngine;

public class camhandler : MonoBehaviour {

	public GameObject cam1;
	public GameObject cam2;

	// Use this for initialization
	void Start () {

		cam1.SetActive (true);
		cam2.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Swaps which of the two cameras is active; if both are off, neither changes.
	/// </summary>
	public void camra_tabdeel(){

		if (cam1.activeInHierarchy) {
			cam1.SetActive (false);
			cam2.SetActive (true);

		} else if (cam2.activeInHierarchy) {
			cam1.SetActive (true);
			cam2.SetActive (false);
		}
	}
}
