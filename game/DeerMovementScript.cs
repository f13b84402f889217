/*
 * Drives the deer or people of a level. An optional walk phase tweens moveDeers toward movePos.
 * startDeerRunning switches deers from idle or walking into running, sends them toward fleePoint,
 * and starts a 30 second timer for each deer. When a timer ends, the deer either attacks, and the
 * mission fails if any deer is still tagged Running, or it counts as fled, and the mission fails
 * once every deer not tagged Hitted has fled. Arrays are matched by index, and most steps branch
 * on GameConstants.levelNo.
 */
using UnityEngine;
using System.Collections;
using System;

public class DeerMovementScript : MonoBehaviour {
	
	/// <summary>
	/// Paired with fleePoint by index: deer i runs toward fleePoint[i], so fleePoint must be at
	/// least as long.
	/// </summary>
	public GameObject[] deers;
	public Transform[] fleePoint;
	public float runSpeed;
	public float walkSpeed = 4f;
	public bool doAlert;
	private bool isRunnning;
	/// <summary>
	/// Paired with movePos by index, so movePos must be at least as long.
	/// </summary>
	public GameObject[] moveDeers;
	public Transform[] movePos;
	public bool canMove;
	public bool canLookTo;
	/// <summary>
	/// Counts finished deerFleed timers, which are compared against the number of deer not tagged
	/// Hitted.
	/// </summary>
	int fleedDeersNum;
	bool deer2Exploded;
	public bool canAttack;
	[HideInInspector]
	public bool deersAlerted;
	public GameObject bloodSplatter;
	// Use this for initialization
	void Start () {
		if(canMove){
			StartCoroutine(startMoving(0f));
		}
	}


	IEnumerator startMoving(float delay){
	
		yield return new WaitForSeconds(delay);

		for(int i = 0; i< moveDeers.Length; i++){

			    GameObject deer  = moveDeers[i];
			    Vector3 pos      = movePos[i].position;

			    // Distance is measured from this controller, not from the deer. For example, 20
			    // units at walkSpeed 4 gives a 5 second tween.
			    float distance = Vector3.Distance(transform.position, pos);
			    float speed    = walkSpeed; //units per second
				float time     = distance / speed;

				// Only levels 3 and 5 start a tween, and so only they schedule stopWalking.
				if(GameConstants.levelNo == 3 || GameConstants.levelNo == 5){
				    iTween.MoveTo(deer, iTween.Hash("position", pos, "time" , time,
				                                                      "easetype", iTween.EaseType.linear, "oncomplete", "stopWalking", "oncompletetarget", gameObject));
				}

					}
		
	}


	/// <summary>
	/// Runs once for each finished walk tween. In the default branch, each call stops every deer in
	/// moveDeers and plays idle, including deer whose tween is still running.
	/// </summary>
	void stopWalking(){
		
		for(int i = 0; i< moveDeers.Length; i++){

			GameObject deer  = moveDeers[i];

			if(GameConstants.levelNo == 5){

				// Only the first finished tween blows up Deer2 and fails the mission.
				if(deer2Exploded)
					return;
				deer2Exploded = true;
                GameObject.Find("Deer2").GetComponent<MyExplosionScript>().explode();
				GameObject.Find("Deer2").transform.GetChild(0).GetComponent<Animator>().SetBool("Run",false);
				GameObject.Find("Deer2").transform.GetChild(0).GetComponent<Animator>().SetBool("Death",true);
				StartCoroutine(GameObject.FindObjectOfType<FPS>().ShowMissionFailed(2f));
		

			}else if(GameConstants.levelNo == 11){
				continue;
			}
			else{

				  deer.transform.GetChild(0).animation.Stop();
				  deer.transform.GetChild(0).animation.Play("idle");

			}

		}
		
	}
	
	
	/// <summary>
	/// Clears doAlert and sets deersAlerted before the level check, so levels outside the list get
	/// the flags but no running.
	/// </summary>
	void startDeerRunning(){
		doAlert = false;
		deersAlerted = true;
		
		if(GameConstants.levelNo == 3 ||GameConstants.levelNo == 1 ||GameConstants.levelNo == 2 ||GameConstants.levelNo == 9 ||GameConstants.levelNo == 11 ||GameConstants.levelNo == 12){
			StartCoroutine(startRunning());

			if(GameConstants.levelNo == 12){
				GameObject.Find("Deer2").transform.GetChild(0).GetComponent<Animator>().speed = 0.7f;
				GameObject.Find("GangLaptop").transform.GetChild(0).GetComponent<Animator>().speed = 0.7f;
			}

			if(GameConstants.levelNo == 9){

			}
		}
	}

	/// <summary>
	/// Sets playAutomatically on every iTweenEvent in the scene except those tagged Hitted.
	/// </summary>
	void RunPeople(){

		iTweenEvent[] itweens = FindObjectsOfType<iTweenEvent>();
		foreach(iTweenEvent iten in itweens){
			if(iten.transform.tag !="Hitted"){
				iten.playAutomatically = true;
			}
		}
	}

	/// <summary>
	/// Phase one changes animator bools for each unhit deer: Idle goes to Run, otherwise Walk goes
	/// to Surprised. Phase two tags each deer Running, sets its run state, and starts its timer.
	/// </summary>
	IEnumerator startRunning(){
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("PanicSound").audio.Play();
		float delay = 0f;
		for(int i = 0;i<deers.Length;i++){
			GameObject deer = deers[i];

			if(deer.tag != "Hitted"){
				if(deer.transform.GetChild(0).GetComponent<Animator>().GetBool("Idle")){
					deer.transform.GetChild(0).GetComponent<Animator>().SetBool("Idle",false);
					deer.transform.GetChild(0).GetComponent<Animator>().SetBool("Run",true);
					delay = 0f;
					print("start deer running");}else{
						deer.transform.GetChild(0).GetComponent<Animator>().SetBool("Walk",false);
						deer.transform.GetChild(0).GetComponent<Animator>().SetBool("Surprised",true);
						delay = 0f;
						print("start deer running1");
					}

				}
			}

		// delay is zero on every path above, so this yield adds no timed wait before isRunnning
		// enables steering in Update.
		yield return new WaitForSeconds(delay);
		 isRunnning = true;

		for(int i = 0;i<deers.Length;i++){
			GameObject deer = deers[i];
				if(deer.tag != "Hitted"){
					deer.transform.tag = "Running";
					deer.GetComponent<Enemy>().currentAnimation_ = Enemy.CurrentAnimation.RunLoop;
					if(GameConstants.levelNo == 9){
						GameObject.Find("Deer2").transform.GetChild(0).transform.GetComponent<Animator>().speed = 0.6f;
					}
					deer.transform.GetChild(0).GetComponent<Animator>().SetBool("Surprised",false);
					deer.transform.GetChild(0).GetComponent<Animator>().SetBool("Run",true);
					
					Vector3 pos      = fleePoint[i].position;
					
					float distance = Vector3.Distance(transform.position, pos);
					float speed ;

				if(GameConstants.levelNo == 4){
							speed    = runSpeed;}else if(GameConstants.levelNo == 2){
							speed = runSpeed;
						}else{
							speed    = 210;
						}

					// The same 30 seconds serves as the level 3 tween length and as the wait
					// before attack or flee is resolved.
					float time = 30f;
					print("People running");

					// Called inside the per-deer loop, so with three running deer, runGangster or
					// RunPeople runs three times.
					if(GameConstants.levelNo == 11){
						FindObjectOfType<Level11GangsterRunning>().runGangster();
					}else{
						RunPeople();
					}

				if(GameConstants.levelNo == 3){

					iTween.MoveTo(deer, iTween.Hash("position", pos, "time" , time, 
					                                                      "easetype", iTween.EaseType.linear));
					}
					
					// Every deer is checked in the same frame, so all of them take the same
					// branch. Clearing canAttack in attackAnim does not affect timers already
					// started.
					if(canAttack){
						StartCoroutine(attackAnim(time, deer));
					}else{
					StartCoroutine(deerFleed(time));
					}
				}	
			
		}
		
	}
	
	/// <summary>
	/// After the delay, a deer not yet Hitted stops steering and switches to the legacy Attack
	/// clip. Blood is shown halfway through that clip.
	/// </summary>
	IEnumerator attackAnim(float delay, GameObject deer){
		yield return new WaitForSeconds(delay);

		if(deer.tag != "Hitted"){

			deer.transform.GetChild(0).animation.Stop();
			deer.transform.GetChild(0).animation.CrossFade("Attack");

			isRunnning = false;
			canLookTo = false;
			canAttack = false;

			StartCoroutine(showBlood(deer.transform.GetChild(0).animation["Attack"].length/2f));

			}

	}
	
	/// <summary>
	/// Turns each unhit deer toward its flee point by a small slerp fraction. At 60 fps, 0.7 *
	/// 0.0167 is about 0.012 of the remaining angle per frame. Nothing turns while the game is
	/// paused.
	/// </summary>
	void Update () {

		if(!isRunnning)
			return;
		
		if(!canLookTo)
			return;
		
		for(int i = 0;i<deers.Length;i++){
			GameObject deer  = deers[i];
			
			if(deer.tag != "Hitted"){
				if(!GameConstants.isGamePaused){
					Vector3 point  = fleePoint[i].position;
					deer.transform.rotation = Quaternion.Slerp(deer.transform.rotation, Quaternion.LookRotation(point-deer.transform.position), 0.7f * Time.deltaTime); }
				
			}
		}
	}
	
	
	void lastBulletFired(){
		for(int i = 0;i<deers.Length;i++){
			GameObject 	deer  = deers[i];
			
			if(deer.tag != "Hitted"){
			}
			
		}
	}
	
	/// <summary>
	/// Each finished timer recounts the unhit deer. For example, with three deer and one Hitted
	/// before running starts, only two timers exist, and the second one fails the mission.
	/// </summary>
	IEnumerator deerFleed(float delay){
		yield return new WaitForSeconds(delay); 
		fleedDeersNum++;
		int j = 0;
		for(int i = 0;i<deers.Length;i++){
			GameObject deer  = deers[i];
			
			if(deer.tag != "Hitted"){
				j++;
			}	
		}
		if(fleedDeersNum == j){
			gameOver();
		}
		
	}


	/// <summary>
	/// Any deer still tagged Running counts as alive. If one is found, the player is flagged as
	/// attacked, moved to the origin and shown the blood overlay, and the mission fails 1.9 seconds
	/// later.
	/// </summary>
	IEnumerator showBlood(float delay){
		yield return new WaitForSeconds(delay);

		bool deerAlive = false;
		for(int i = 0;i<deers.Length;i++){

			if(deers[i].tag.Equals("Running")){
				deerAlive = true;
				break;
			}
		} 

		if(deerAlive){
			GameObject cam =  GameObject.FindGameObjectWithTag("MainCamera").transform.root.gameObject;
			GameConstants.isAttacked = true;
			GameObject fps = GameObject.FindGameObjectWithTag("FPS");
			fps.SendMessage("playerGoAttacked");
			fps.transform.position = Vector3.zero;
			
			bloodSplatter.SetActive(true);
			yield return new WaitForSeconds(1.9f);
			GameObject.FindGameObjectWithTag("FPS").SendMessage("MissionFailed");
		}
	}

	void gameOver(){
		GameObject.FindGameObjectWithTag("FPS").SendMessage("MissionFailed");
	}

}
