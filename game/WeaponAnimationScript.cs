using UnityEngine;

public class WeaponAnimationScript : MonoBehaviour {

	// Use this for initialization

	FPS deer;

	void Start () {

	}

	/// <summary>
	/// Empty body, kept so that an animation event with this name has a receiver.
	/// </summary>
	public void DeerAnimationEvent(int animIndex){

	}
}
