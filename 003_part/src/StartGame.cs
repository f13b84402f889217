using UnityEngine;

public class StartGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// SendMessage reaches every component on this GameObject that has a SyncLoadLevel method;
		// with no receiver it logs an error, because the default option requires one.
		gameObject.SendMessage("SyncLoadLevel","newmainmenu");
	}
	void SyncLoadLevel (string level) { Application.LoadLevel(level); }
}
