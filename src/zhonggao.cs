using UnityEngine;

public class zhonggao : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Resets time scale here so the 2-second Invoke still fires if a previous scene left the
        // game paused at 0.
        Time.timeScale = 1;
        print("健康忠告");
        Invoke("hide",2);
	}
	void hide(){
		print ("隐藏忠告");
		gameObject.SetActive(false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
