using UnityEngine;

public class MissionFailChecker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Requires an FPS in the scene; otherwise this call throws.
	/// </summary>
	public	void	missionfail()
	{
		GameObject.FindObjectOfType<FPS>().MissionFailed();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
