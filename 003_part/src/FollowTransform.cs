using UnityEngine;

public class FollowTransform : MonoBehaviour {

	public Transform targetTransform;
	public bool faceForward;
	Transform thisTransform;
	void Start () {
	
	}

	public void SetTarget(Transform obj){

		Debug.Log("Assigning Object");

		targetTransform = obj;
	}

	void Update () {

		// thisTransform is never assigned in the shown code, so this block is skipped and nothing
		// follows the target.
		if(thisTransform != null){

			thisTransform.position = targetTransform.position;

			if(faceForward){
				thisTransform.forward = targetTransform.forward;
			}
		}
		

	}
}
