using UnityEngine;

public class DeerAnimator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Kinematic so physics never moves the deer; movement comes from tweens and animation.
		gameObject.rigidbody.isKinematic = true;	
	}
	
	void Update () {
	
	}
	
}
