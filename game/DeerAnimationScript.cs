/*
 * Forwards DeerAnimationEvent calls and their index to the Enemy on the parent, if there is one.
 */
using UnityEngine;

public class DeerAnimationScript : MonoBehaviour {
	Enemy deer; 
	// Use this for initialization
	void Start () {
		deer = transform.parent.GetComponent<Enemy>();
	}
	
	public void DeerAnimationEvent (int animIndex){

		if(deer != null){

			deer.DeerAnimationEvent(animIndex);
		}
	
	}
}
