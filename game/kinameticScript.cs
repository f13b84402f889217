using UnityEngine;

public class kinameticScript : MonoBehaviour {
	Rigidbody[] objects;
	public void startDeathAnimation(){
		foreach(Rigidbody re in objects){
				re.isKinematic = false;
		}
	}

	// Use this for initialization
	void Start () {
		// Every child body starts kinematic so the animation drives the rig. startDeathAnimation
		// hands them to physics as a ragdoll and must run after Start.
		objects = transform.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody re in objects){
			re.isKinematic = true;
		}

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
