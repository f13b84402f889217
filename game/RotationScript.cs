using UnityEngine;

public class RotationScript : MonoBehaviour {

	public float speed = 0.3f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The speed is in degrees per frame about world up, so the turn rate follows the frame
        // rate.
        transform.Rotate(0.0f, speed, 0.0f, Space.World);
	}
}
