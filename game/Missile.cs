/*
 * Homing projectile. After setTargetObject gives it a target, Update turns it toward that object
 * every frame and drives its rigidbody forward at speed 25, or holds it still while the game is
 * paused or over. On touching a "PlayerCollider" it shakes the player passed to setPlayer, plays
 * an explosion clip, sends HitMe to the target's root, spawns a detonator and destroys itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	private Camera cam;
	private GameObject targetEnemy;
	private bool isDestroyMe=false;
	private float speed=25f;
	private AudioSource audio_fire;
	private AudioClip sound_headHit;
	public GameObject prefab_detonator;
	public GameObject smoke_trail;
	private FPS player;
	// Use this for initialization
	void Start () {
		cam = this.transform.GetChild (1).GetComponent<Camera> ();

		//Sound
		sound_headHit = (AudioClip)Resources.Load ("Sound/NearExplosionA", typeof(AudioClip));
		audio_fire = transform.gameObject.AddComponent<AudioSource> ();
		audio_fire.clip = sound_headHit;
		audio_fire.playOnAwake = false;
		audio_fire.Stop ();
		audio_fire.loop = false;
		audio_fire.volume = 1f;
		audio_fire.rolloffMode=AudioRolloffMode.Linear;
		audio_fire.gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		// isDestroyMe stops steering once the missile has hit, and a missing target leaves the
		// velocity unchanged.
		if (!isDestroyMe && targetEnemy) {
			this.transform.LookAt (targetEnemy.transform);
			if (GameConstants.isGamePaused || GameConstants.isGameOver) {
				// TransformDirection maps the local forward vector to world space; a zero vector
				// stays zero, which halts the missile.
				rigidbody.velocity = transform.TransformDirection (new Vector3 (0, 0, 0));
			} else {
				rigidbody.velocity = transform.TransformDirection (new Vector3 (0, 0, speed));
			}
		}
	}

	public void setTargetObject(GameObject obj){
		// The parent of the given object is tracked, so callers pass a child of the target.
		targetEnemy = obj.transform.parent.gameObject;
		// Turning off kinematic mode lets the velocity set in Update move the body.
		rigidbody.isKinematic = false;
		if (smoke_trail) {
			smoke_trail.SetActive (true);
		}
	}

	public void setPlayer(FPS p){
		player = p;
	}

	void OnCollisionEnter(Collision collision){
		// The flag keeps a second contact in the same frame from repeating the hit.
		if (!isDestroyMe && collision.collider.tag == "PlayerCollider") {
			if(player){
				player.shakeHelicopter();
			}
			isDestroyMe = true;
			// Played at this spot on an object of its own, as the missile is destroyed below.
			AudioSource.PlayClipAtPoint(sound_headHit, transform.position);
			rigidbody.isKinematic = true;
			if(targetEnemy){
				targetEnemy.transform.root.SendMessage("HitMe",SendMessageOptions.DontRequireReceiver);
				GameObject detonator=(GameObject)Instantiate(prefab_detonator,transform.position,Quaternion.identity);
				// Both values are set right after Instantiate, before the detonator's own Start
				// runs.
				detonator.GetComponent<DetonatorForce>().power=0;
				detonator.GetComponent<DetonatorForce>().radius=0;
			}
			MeshRenderer[] meshs=transform.GetComponentsInChildren<MeshRenderer>();
			for(int i=0;i<meshs.Length;i++){
				Destroy(meshs[i].gameObject);
			}
			Destroy (this.transform.gameObject);
		}
	}
}
