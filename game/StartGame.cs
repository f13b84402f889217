using UnityEngine;

public class StartGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// SendMessage reaches every component on this GameObject that has a SyncLoadLevel method;
		// StartGame's own loads the level.
		gameObject.SendMessage("SyncLoadLevel","newmainmenu");
	}
	void SyncLoadLevel (string level) { Application.LoadLevel(level); }
}
