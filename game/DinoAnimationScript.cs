/*
 * Plays the legacy clips in animations in order, each numToPlay[i] times, then wraps back to the
 * first. With isLoop set, it waits for each clip to end and continues, unless slow motion is on or
 * the parent is tagged Hitted.
 */
using UnityEngine;
using System.Collections;

public class DinoAnimationScript : MonoBehaviour {

	public string[] animations;
	public int[] numToPlay;
	AnimationState anim;
	public bool isLoop;
	int currentAnimNum;
	bool isReverse;
	bool startedRunning;
	int animRepeatTime = 1;
	// Use this for initialization
	void Start () {
		animRepeatTime = numToPlay[currentAnimNum];
		setAnimation();
	}

	void setAnimation(){

		// For example, numToPlay {2,1} plays clip 0, clip 0, clip 1, then clip 0 again.
		if(animRepeatTime == 0){
			if(currentAnimNum<animations.Length-1){
				currentAnimNum++;
			}else{
				currentAnimNum = 0;
			}
			animRepeatTime = numToPlay[currentAnimNum];
		} 

		gameObject.animation.Play(animations[currentAnimNum]);
		animRepeatTime--;
		if(isLoop){
			StartCoroutine(recallAnimations());
		}


	}
	
	IEnumerator recallAnimations(){

	    do {
	        yield return null;
	    } while (animation.isPlaying);

		if(!GameConstants.isSlowMotionBullet && transform.parent.tag != "Hitted"){
			setAnimation();
		}
	}

}
