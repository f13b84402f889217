/*
 * Static helpers map positions and scales laid out for a 960 by 640 design onto the current
 * screen. The class also offers Escape-key and network reachability checks.
 */
using UnityEngine;

public class Utils {
	
	public static float getX (float valX) {
		
		// The value is divided by 960 and then scaled by the screen width, and the *100 and /100
		// cancel out. For example, 480 on a 1920-wide screen gives 960.
		float newX = ((valX/960f)*100);
		
		return ((newX / 100) * Screen.width);
		
	}
	public static float getMultiResX (float valX) {
		
		// The factor is (640/960)·(width/height). It is 1 on a 3:2 screen and about 1.19 on
		// 1920×1080, so x values spread out on wider screens.
		float newX = (valX*640f/960f*Screen.width/Screen.height);
		
		return newX;
		
	}
	
	public static float getY (float valY) {
		
		float newY = ((valY/640f)*100);
		
		return ((newY / 100) * Screen.height);
	}
	
	
	/// <summary>
	/// This is an instance method, so unlike the static helpers it needs a Utils object.
	/// </summary>
	public bool isBackKeyPressed(){

		return Input.GetKeyDown(KeyCode.Escape);
	}
	
	
	public static float percX(float valX){
		float newX = ((valX/960f)*100);
		return ((newX / 100) * Screen.width);
	}
	public static float percY(float valY){
		float newY = ((valY/640f)*100);
		return ((newY / 100) * Screen.height);
	}
	
	#region Camera Utility related methods
	
	public static Vector3 getVector3 (Vector3 vect){
		//if the resolution is not conform to any of the standard resolutions view should map it using below logic
		
		vect.x = (vect.x * 640f/960f*Screen.width/Screen.height);
		return vect;
		
	}
	
	
	/// <summary>
	/// Only the x scale and x position are widened; y values stay as they are.
	/// </summary>
	public static void makeMultiresObject(Transform obj){
		
		float scaleX = obj.localScale.x;
		float scaleY = obj.localScale.y;
		float newx = (scaleX * 640f/960f*Screen.width/Screen.height);
		float newy = (scaleY * 960f/640f*Screen.width/Screen.height);
		obj.localScale = new Vector3(newx,obj.localScale.y,obj.localScale.z);
		float pos_x =(obj.localPosition.x * 640f/960f*Screen.width/Screen.height);
		obj.localPosition = new Vector3(pos_x,obj.localPosition.y,obj.localPosition.z);
	}
	
	public static float getMultiObjectX(Transform obj){
		
		float scaleX = obj.localScale.x;
		float newx = (scaleX * 640f/960f*Screen.width/Screen.height);
		return newx;
	}

	/// <summary>
	/// This uses the inverse design ratio, so on a 960×640 screen the y scale is multiplied by
	/// 1.5·1.5 = 2.25.
	/// </summary>
	public static float getMultiObjectY(Transform obj){
		
		float scaleY = obj.localScale.y;
		float newy = (scaleY * 960f/640f*Screen.width/Screen.height);
		return newy;
	}

	public static float getMultiObjPosX(float x){
		float pos_x =(x * 640f/960f*Screen.width/Screen.height);
		return pos_x;
		
	}
	
	#endregion
	
	#region nettool related methods
	
	public static bool isInternetConnected()
	{
		
		// Returns true for mobile data or local network reachability and false when neither is
		// reported.
		return (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork);
	}
	
	#endregion
}
