using UnityEngine;

public class WeaponRotation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The spin is per frame, not per second, so the turning speed depends on the frame rate.
        // At 60 fps it is 24 degrees per second.
        transform.Rotate(0f, 0.4f, 0f, Space.World);
    }
}
