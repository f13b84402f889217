using UnityEngine;
using UnityEngine.UI;

public class RecomendedGunScript : MonoBehaviour {


	public Sprite Gun1,Gun2,Gun3;
	public Image Gun;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame. A value outside 1 to 3 leaves the current sprite unchanged.
		if(GameConstants.recomendedGunNumber==1)
		{
			Gun.sprite=Gun1;
		}
		if(GameConstants.recomendedGunNumber==2)
		{
			Gun.sprite=Gun2;
		}
		if(GameConstants.recomendedGunNumber==3)
		{
			Gun.sprite=Gun3;
		}
	}
}
