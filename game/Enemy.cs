using UnityEngine;

/// <summary>
/// A deer or enemy: walks from point to point along its path until it is hit.
/// </summary>
public class Enemy : MonoBehaviour {
	public enum CurrentAnimation { RunLoop }
	public CurrentAnimation currentAnimation_;
	public bool isHit;
	// Set by the shot, which is not in these scripts.
	public bool isHitInHead;
	Area area;
	Vector3[] pathPoints;
	int pathNo;
	bool isPaused;
	float speed = 4f; // units per second

	public void SetArea(Area a){ area = a; }
	public void SetPathPoints(Vector3[] points){ pathPoints = points; }
	// The index of the point it heads for first.
	public void SetPathNo(int no){ pathNo = no; }
	public void Pause(){ isPaused = true; }
	public void Resume(){ isPaused = false; }

	/// <summary>
	/// Hit: it stops, and the "Hitted" tag keeps the other scripts from moving it.
	/// </summary>
	public void HitMe(){
		isHit = true;
		tag = "Hitted";
	}

	public void DeerAnimationEvent(int animIndex){
		currentAnimation_ = (CurrentAnimation)animIndex;
	}

	void Update(){
		if(isHit || isPaused || pathPoints == null || pathNo >= pathPoints.Length)
			return;
		Vector3 target = pathPoints[pathNo];
		float dist = Vector3.Distance(transform.position, target);
		float step = speed * Time.deltaTime;
		if(dist <= step){
			// Reached: on to the next point, and still at the last one.
			transform.position = target;
			pathNo++;
		}else{
			transform.position = transform.position + (target - transform.position) * (step / dist);
		}
	}
}
