using UnityEngine;

public class Vehicle : MonoBehaviour {

	// Use this for initialization
	int damage;

    void Start () {

	}
	
	public bool DoDamage(){
	
		damage++;
		
		// Returns true only on the fifth hit. Later hits return false, because the counter keeps
		// going past 5.
		if(damage==5){
		
			return true;		
		}		
		return false;		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
