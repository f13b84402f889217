/*
 * Handles stop calls for three deer found by name on every call, switching each deer's Animator
 * from Walk to Idle. Only StopMoving1 sets AllBandayonposition, so the flag reflects the first
 * deer alone.
 */
using UnityEngine;

public class PathComplete : MonoBehaviour {
	public bool AllBandayonposition;
	// Use this for initialization
	void Start () {
		AllBandayonposition = false;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StopMoving1() {


		GameObject.Find("deer_anim1").GetComponent<Animator>().SetBool("Walk",false);
		GameObject.Find("deer_anim1").GetComponent<Animator>().SetBool("Idle",true);

		AllBandayonposition = true;

		print ("ALL banday pohnch gaye");
	}

	public void StopMoving2() {

		GameObject.Find("deer_anim2").GetComponent<Animator>().SetBool("Walk",false);
		GameObject.Find("deer_anim2").GetComponent<Animator>().SetBool("Idle",true);
	}
	public void StopMoving3() {
		
		
		GameObject.Find("deer_anim3").GetComponent<Animator>().SetBool("Walk",false);
		GameObject.Find("deer_anim3").GetComponent<Animator>().SetBool("Idle",true);
	}
}
