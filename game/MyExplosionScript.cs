using UnityEngine;

public class MyExplosionScript : MonoBehaviour {
	public GameObject explosion;

	// Shows the explosion: a copy of the effect object at this object's position.
	public void explode(){
		Instantiate(explosion, transform.position, Quaternion.identity);
	}
}
