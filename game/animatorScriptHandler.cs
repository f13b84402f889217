/*
 * Switches this object's Animator to its death state and runs effects chosen by
 * GameConstants.levelNo. Level 11 skips the death animation, levels 4 and 8 stop a child particle
 * emitter, level 10 breaks glass, and level 12 stops the GangLaptop object's tween and plays its
 * death animation.
 */
using UnityEngine;

public class animatorScriptHandler : MonoBehaviour {
	void Start () {
	}

	public void death(){
		if (GameConstants.levelNo != 11) {
			transform.GetComponent<Animator> ().SetBool ("Idle", false);
			transform.GetComponent<Animator> ().SetBool ("Death", true);
		}
						if (GameConstants.levelNo == 4 || GameConstants.levelNo == 8) {
								transform.GetChild(2).transform.GetChild(0).GetComponent<ParticleSystem>().enableEmission = false;
						}
		if(GameConstants.levelNo == 10){
			FindObjectOfType<BreakGlass>().breakGlassfunction();
		}
		if(GameConstants.levelNo ==  12){
			GameObject.Find("GangLaptop").GetComponent<iTween>().isRunning = false;
			GameObject.Find("GangLaptop").transform.GetChild(0).GetComponent<Animator>().SetBool("Walk",false);
			GameObject.Find("GangLaptop").transform.GetChild(0).GetComponent<Animator>().SetBool("Run",false);
			GameObject.Find("GangLaptop").transform.GetChild(0).GetComponent<Animator>().SetBool("Death",true);
			FindObjectOfType<FPS>().showblood();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
