/*
 * Drives five gangster objects through a scripted run that ends in mission failure unless
 * something else intervenes. runGangster, when slow-motion bullet mode is off, starts each
 * gangster's path tween. In every case it schedules FPS.MissionFailed eight seconds later. Update
 * locks each moving gangster's yaw every frame, and while slow motion is on it stops every tween
 * and plays the animators at 0.2 speed. KillAllGangster switches each animator to Death. Each
 * gangster's Animator must be on its first child, since every animator access goes through
 * GetChild(0).
 */
using UnityEngine;

public class Level11GangsterRunning : MonoBehaviour {

	public	GameObject	gangster1;
	public	GameObject	gangster2;
	public	GameObject	gangster3;
	public	GameObject	gangster4;
	public	GameObject	gangster5;

	// Use this for initialization
	void Start () {

	
	}
	
	/// <summary>
	/// Sets Death and clears the movement bools on each gangster's first-child Animator; only
	/// gangsters 3 to 5 also clear Walk. Tweens are not stopped here, and the scheduled doGameover
	/// call stays pending.
	/// </summary>
	public	void	KillAllGangster()
	{
		gangster1.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Idle", false);
		gangster1.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Run", false);
		gangster1.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Death", true);

		gangster2.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Idle", false);
		gangster2.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Run", false);
		gangster2.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Death", true);

		gangster3.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Idle", false);
		gangster3.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Walk", false);
		gangster3.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Run", false);
		gangster3.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Death", true);

		gangster4.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Idle", false);
		gangster4.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Walk", false);
		gangster4.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Run", false);
		gangster4.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Death", true);

		gangster5.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Idle", false);
		gangster5.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Walk", false);
		gangster5.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Run", false);
		gangster5.transform.GetChild (0).GetComponent<Animator> ().SetBool ("Death", true);

	}

	/// <summary>
	/// Gangsters 1 and 2 use their single iTweenEvent. Gangsters 3 to 5 hold two: index 0 is
	/// stopped and disabled, and index 1 is enabled to take over, with root motion turned on in
	/// their animator. Indices follow the component order on each object, so reordering components
	/// in the editor swaps which tween runs.
	/// </summary>
	public	void	runGangster()
	{
		if(!GameConstants.isSlowMotionBullet)
		{
			gangster1.GetComponent<iTweenEvent>().enabled=true;
			gangster1.GetComponent<iTweenEvent>().playAutomatically=true;

			gangster2.GetComponent<iTweenEvent>().enabled=true;
			gangster2.GetComponent<iTweenEvent>().playAutomatically=true;

			gangster3.GetComponents<iTweenEvent>() [0].Stop();
			gangster3.GetComponents<iTweenEvent>() [0].enabled=false;
			gangster3.GetComponents<iTweenEvent>() [1].enabled=true;
			gangster3.GetComponents<iTweenEvent>() [1].playAutomatically=true;
			gangster3.transform.GetChild(0).GetComponent<Animator>().applyRootMotion=true;

			gangster4.GetComponents<iTweenEvent>() [0].Stop();
			gangster4.GetComponents<iTweenEvent>() [0].enabled=false;
			gangster4.GetComponents<iTweenEvent>() [1].enabled=true;
			gangster4.GetComponents<iTweenEvent>() [1].playAutomatically=true;
			gangster4.transform.GetChild(0).GetComponent<Animator>().applyRootMotion=true;

			gangster5.GetComponents<iTweenEvent>() [0].Stop();
			gangster5.GetComponents<iTweenEvent>() [0].enabled=false;
			gangster5.GetComponents<iTweenEvent>() [1].enabled=true;
			gangster5.GetComponents<iTweenEvent>() [1].playAutomatically=true;
			gangster5.transform.GetChild(0).GetComponent<Animator>().applyRootMotion=true;
		}
		// Sits outside the slow-motion check, so the failure fires eight seconds later even when
		// the tweens were skipped; nothing in this class cancels it.
		Invoke("doGameover",8f);

	}

	/// <summary>
	/// Finds the FPS in the scene on each call; if none is found, the call on the null result
	/// throws.
	/// </summary>
	void	doGameover()
	{
		GameObject.FindObjectOfType<FPS>().MissionFailed();
	}
	// Update is called once per frame
	void Update () {
	// An enabled tween marks a gangster as running. Its yaw is then forced each frame (300, 5 or
	// -78 degrees) so the tween or root motion cannot turn it, while x and z rotation are kept.
	if(gangster1.GetComponent<iTweenEvent>().enabled)
			gangster1.transform.eulerAngles=new  Vector3(gangster1.transform.eulerAngles.x,300f,gangster1.transform.eulerAngles.z);

		if(gangster2.GetComponent<iTweenEvent>().enabled)
			gangster2.transform.eulerAngles=new  Vector3(gangster2.transform.eulerAngles.x,5f,gangster2.transform.eulerAngles.z);

		if(gangster3.GetComponents<iTweenEvent>() [1].enabled)
			gangster3.transform.eulerAngles=new  Vector3(gangster3.transform.eulerAngles.x,-78f,gangster3.transform.eulerAngles.z);

		if(gangster5.GetComponents<iTweenEvent>() [1].enabled)
			gangster5.transform.eulerAngles=new  Vector3(gangster5.transform.eulerAngles.x,-78f,gangster5.transform.eulerAngles.z);

		if(gangster4.GetComponents<iTweenEvent>() [1].enabled)
			gangster4.transform.eulerAngles=new  Vector3(gangster4.transform.eulerAngles.x,-78f,gangster4.transform.eulerAngles.z);

		// Checked every frame, so slow motion overrides the run. All tweens are stopped, root
		// motion is turned off so the bodies stay in place, and the animators run at one fifth
		// speed. The tweens remain enabled, so the yaw locks above keep applying.
		if(GameConstants.isSlowMotionBullet)
		{
			gangster1.GetComponent<iTweenEvent>().Stop();
			gangster1.transform.GetChild(0).GetComponent<Animator>().applyRootMotion=false;
			gangster1.transform.GetChild(0).GetComponent<Animator>().speed=0.2f;

			gangster2.GetComponent<iTweenEvent>().Stop();
			gangster2.transform.GetChild(0).GetComponent<Animator>().applyRootMotion=false;
			gangster2.transform.GetChild(0).GetComponent<Animator>().speed=0.2f;

			gangster3.GetComponents<iTweenEvent>() [0].Stop();
			gangster3.GetComponents<iTweenEvent>() [1].Stop();
			gangster3.transform.GetChild(0).GetComponent<Animator>().applyRootMotion=false;
			gangster3.transform.GetChild(0).GetComponent<Animator>().speed=0.2f;

			gangster4.GetComponents<iTweenEvent>() [0].Stop();
			gangster4.GetComponents<iTweenEvent>() [1].Stop();
			gangster4.transform.GetChild(0).GetComponent<Animator>().applyRootMotion=false;
			gangster4.transform.GetChild(0).GetComponent<Animator>().speed=0.2f;

			gangster5.GetComponents<iTweenEvent>() [0].Stop();
			gangster5.GetComponents<iTweenEvent>() [1].Stop();
			gangster5.transform.GetChild(0).GetComponent<Animator>().applyRootMotion=false;
			gangster5.transform.GetChild(0).GetComponent<Animator>().speed=0.2f;

		}
	}
}
