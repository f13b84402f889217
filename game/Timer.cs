/*
 * Measures level time since StartTimer, minus the spans between pause and resume. Toggle reports
 * each time another SetTimeDuration interval has passed. Readings update only while the timer is
 * started and not paused.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	public bool isStarted;
	
	private double start_paused_seconds = -1;
	/// <summary>
	/// This is the sum of all paused spans. Each resume adds the time since the latest pause.
	/// </summary>
	private double paused_seconds = -1;
	
	// in seconds
	private float timeDelay;
	public bool isPaused;
	
	public void reset(){
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	public void Stop() { reset(); isPaused = false; isStarted=false; }
	public void StartTimer(){
		if (isStarted)
			return;
		reset ();
		startTime = 0 ;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}	
	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	public void resume(){
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds; 
	}
	public void SetTimeDuration(float t) { timeDelay = t; }
	/// <summary>
	/// Moving start later shortens the elapsed time, and moving it past the present resets the
	/// timer. Decrement lengthens the elapsed time and resets if start drops below zero.
	/// </summary>
	public void Increment(float t) {start+= t; if (start > Time.timeSinceLevelLoad ) reset (); }
	public void Decrement(float t) {start-= t; if (start < 0 ) reset (); }
	
	/// <summary>
	/// While paused or stopped this returns the last computed value, which is -1 if the timer was
	/// never read.
	/// </summary>
	public int GetElapsedTime(){
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int) seconds;
		}
		return (int) seconds;
	}
	public float GetElapsedSeconds(){
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float) seconds;
		}
		return (float) seconds;
	}
	
	/// <summary>
	/// With timeDelay 2, a reading at 2.1 seconds returns true and sets startTime to 2.1, so the
	/// next true comes at 4.1 seconds or later.
	/// </summary>
	public bool Toggle(){
		if (!isPaused && isStarted) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;						
				return true;
			}
			return false;
		}
		return false;						
	}
}
