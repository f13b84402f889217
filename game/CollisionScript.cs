/*
 * Pushes the object one unit forward every frame and, while touching something, holds it at the
 * last position recorded before contact.
 */
using UnityEngine;

public class CollisionScript : MonoBehaviour {

	bool isColliding;
	Vector3 lastPosition;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if(!isColliding){
			lastPosition = transform.position;
		}
		else{
			// While colliding, the object is reset here before the Translate below, so it stays
			// one step past lastPosition.
			transform.position = lastPosition;
		}

		transform.Translate(Vector3.forward);
	
		print(lastPosition);


	}

	void OnCollisionEnter(Collision collision){
	
		if(!isColliding){

			isColliding = true;
		}

		foreach(ContactPoint contact in collision.contacts){
		
		}
	}

	void OnCollisionExit(Collision collisionInfo){

		if(isColliding){
		
			isColliding = false;
		
		}


	
	}
}
