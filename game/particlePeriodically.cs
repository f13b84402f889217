using UnityEngine;
using System.Collections;

public class particlePeriodically : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine(animate());
	}

	/// <summary>
	/// Emission stays on for 2 seconds, then off for 2 seconds. The cycle restarts until the game
	/// is over, so the last cycle ends with emission on.
	/// </summary>
	IEnumerator animate(){
		yield return new WaitForSeconds(2f);
		transform.GetComponent<ParticleSystem>().enableEmission = false;
		yield return new WaitForSeconds(2f);
		transform.GetComponent<ParticleSystem>().enableEmission = true;
		if(!GameConstants.isGameOver)
			StartCoroutine(animate());
	}
	// Update is called once per frame
	void Update () {
	
	}
}
