/*
 * Each frame, copies a target's position onto this object, plus its forward direction when
 * faceForward is set; SetTarget swaps the target at runtime.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

	public Transform targetTransform;
	public bool faceForward;
	Transform thisTransform;
	void Start () {
		thisTransform = transform;
	}

	public void SetTarget(Transform obj){

		Debug.Log("Assigning Object");

		targetTransform = obj;
	}

	void Update () {

		// thisTransform is cached in Start, so this check skips any frame before Start has run.
		if(thisTransform != null){

			thisTransform.position = targetTransform.position;

			if(faceForward){
				thisTransform.forward = targetTransform.forward;
			}
		}
		

	}
}
