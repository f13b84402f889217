using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	// The target we are following
	public Transform target;
	public float X, Y;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;

	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public void SetTarget(Transform target_){
		target = target_;	
		transform.position = target.position;
	}

	/// <summary>
	/// Runs in LateUpdate so the target has already moved this frame before the camera snaps to it.
	/// </summary>
	void LateUpdate () {
	

		// Early out if we don't have a target
		if (!target)
			return;

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y + X;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// stuck the location to crosshair 
		transform.position = target.position;

		// Keeps the camera's own previous height, so only x and z track the target; height is
		// never applied.
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		// After sitting at the target's x and z, LookAt turns the camera straight up or down
		// toward it.
		transform.LookAt (target);

	}
}
