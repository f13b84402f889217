using UnityEngine;

public class StorySceneScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	public void MainMenu()
	{
		// Stops the typewriter coroutine before leaving, so it no longer appends characters or
		// plays sound during the scene change.
		TextAnimation1.FindObjectOfType<TextAnimation1>().StopAllCoroutines();
		Application.LoadLevel("newmainmenu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
