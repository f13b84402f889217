using UnityEngine;

public class WeaponSelectionEndScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	
	}
	
	public void BackButtonClicked()
	{
		FindObjectOfType<NewWeaponSelectionScript>().WeaponEndFunction();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
