using UnityEngine;

/// <summary>
/// Screen script of the weapon selection scene.
/// </summary>
public class NewWeaponSelectionScript : MonoBehaviour {
	// The gun on show, numbered from 1: the saved "SelectedGun", chosen on another screen.
	public int currentGun { get { return PlayerPrefs.GetInt("SelectedGun",1); } }
	// Shown on "NotEnoughCashDialog" when an upgrade costs more than the saved cash.
	public Sprite upgradeNotCashdialog;

	public void notEnoughCashDialogAnimStart(){
		GameObject dialog = GameObject.Find("NotEnoughCashDialog");
		iTween.PunchScale(dialog, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.9f));
	}

	// Back to the menu, which opens on level selection.
	public void WeaponEndFunction(){
		GameConstants.Action = 1;
		Application.LoadLevel("newmainmenu");
	}
}
