/*
 * Copies the world positions of pathObject's children into paths at start, then each frame moves
 * along them through Spline.MoveOnPath, keeping progress in t, which is passed by reference.
 */
using UnityEngine;

public class CustomPath : MonoBehaviour {
	
	public Vector3[] paths;
	private float t;
	
	public GameObject pathObject;
	
	void Start(){
		paths = new Vector3[pathObject.transform.childCount];
		
		for(int i=0;i<pathObject.transform.childCount;i++){

			Debug.Log(pathObject.transform.GetChild(i).position);
			paths[i] = pathObject.transform.GetChild(i).position;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.position = Spline.MoveOnPath(paths,transform.position, ref t,40,100,EasingType.Linear,false,false);
	}

}
