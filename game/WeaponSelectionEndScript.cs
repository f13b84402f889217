using UnityEngine;

public class WeaponSelectionEndScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	
	}
	
	public void BackButtonClicked()
	{
		// The search is for NewWeaponSelectionScript. The class it is called through has no effect
		// on what is found.
		WeaponSelectionScript.FindObjectOfType<NewWeaponSelectionScript>().WeaponEndFunction();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
