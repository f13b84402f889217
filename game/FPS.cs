using UnityEngine;
using System.Collections;

/// <summary>
/// The player, on the object tagged "FPS": its mission clock, its hurt and failure states.
/// </summary>
public class FPS : MonoBehaviour {
	// Set by the shooting, which is not in these scripts.
	public int totalHeadshots;
	public bool isFirseBulletTalvonor, isSecondBulletTalvonor;
	// Seconds left on the mission clock; starts at the level's limit.
	public int ss;
	public GameObject bloodSplatter;
	float tick;
	bool shaking;

	void Start () {
		GameConstants.isGameOver = false;
		ss = LevelSelection.timeSeconds[GameConstants.levelNo-1];
	}

	void Update () {
		// The clock stands still while paused or over, and stops at 0.
		if(GameConstants.isGamePaused || GameConstants.isGameOver)
			return;
		tick += Time.deltaTime;
		while(tick >= 1f && ss > 0){
			tick -= 1f;
			ss--;
		}
	}

	public void MissionFailed(){
		GameConstants.isGameOver = true;
	}

	public IEnumerator ShowMissionFailed(float delay){
		yield return new WaitForSeconds(delay);
		MissionFailed();
	}

	public void shakeHelicopter(){
		if(!shaking)
			StartCoroutine(shake());
	}

	/// <summary>
	/// Jolts the view side to side for 10 frames, then puts it back where it was.
	/// </summary>
	IEnumerator shake(){
		shaking = true;
		Vector3 home = transform.localPosition;
		for(int i = 0; i < 10; i++){
			transform.localPosition = home + new Vector3(i % 2 == 0 ? 0.1f : -0.1f, 0.05f, 0f);
			yield return null;
		}
		transform.localPosition = home;
		shaking = false;
	}

	public void showblood(){
		if(bloodSplatter)
			bloodSplatter.SetActive(true);
	}

	// Sent by DeerMovementScript when a deer attacks: the player is hurt.
	void playerGoAttacked(){
		showblood();
	}
}
