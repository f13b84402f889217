/*
 * Runs the main menu and its level-selection screen. Start seeds PlayerPrefs defaults, wires click
 * handlers to menu, mission and dialog buttons, builds the click sound and may open the rating
 * dialog. Mission clicks check unlock keys of the form "l{level}m{mission}". An unlocked mission
 * becomes the one highlighted choice. A locked one opens a dialog and turns off every
 * "Button"-tagged DialogButton until its OK handler turns them back on. The "rateus" pref drives
 * the rating dialog: it shows at 1, Like sets it to -1, Not Now and Bug set it to 0, and 2 is
 * reset to 0 on the next Start.
 */
using UnityEngine;
using System;
public class MainMenuScript : MonoBehaviour
{
	//audio
	private AudioClip sound_mainMenu;
	private AudioClip sound_buttonClick;
	private AudioSource audio_button;

	private GameObject ratingDialog;
	private DialogButton button_likeit;
	private DialogButton button_notnow;
	private DialogButton button_bug;
	private GameObject lockedMissionDialog;

	public GameObject[] briefArray;

	private int index=1;
	private int missionIndex = 1;
	private GameObject selectedMission;

	private TextMesh text_cash;
	private TextMesh text_rank;

	private SceneSwitcher sceneSwitcher;
	
	void Start () {
		// Keeps the object found under this name alive when later scenes load.
		DontDestroyOnLoad (GameObject.Find ("AdMob"));
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// On first run no gun is saved yet, so Rifle is stored as the default.
		if(PlayerPrefs.GetString("Selected Gun", "none").Equals("none")){
			PlayerPrefs.SetString("Selected Gun", "Rifle");
			PlayerPrefs.Save();
			GameConstants.SelectedWeaponName="Rifle";
		}
		sceneSwitcher=GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
		// Mission 1 of levels 1 to 3 is marked unlocked on every start, so the first mission
		// button is never refused; with index 1 and mission 1 the lookup key is "l1m1".
		PlayerPrefs.SetInt ("l1m1", 1);
		PlayerPrefs.SetInt ("l2m1", 1);
		PlayerPrefs.SetInt ("l3m1", 1);
		PlayerPrefs.SetString ("selectedLevel", "Level1");
		GameObject.Find ("PlayButton").GetComponent<DialogButton> ().TouchDown_Click_Event += playButton_OnClickListener;
		GameObject.Find("MoreButton").GetComponent<DialogButton>().TouchDown_Click_Event+=moreButton_OnClickListener;
		GameObject.Find("RateUsButton").GetComponent<DialogButton>().TouchDown_Click_Event += RateusButton_OnClickListener;
		GameObject.Find("FBlike").GetComponent<DialogButton>().TouchDown_Click_Event += fblikeButton_OnClickListener;
		GameObject.Find("StoreButton").GetComponent<DialogButton>().TouchDown_Click_Event += storeButton_OnClickListener;

		// SceneSwitcher has hidden the level selection screen, where Find can't reach it, so its
		// buttons are walked as its children: "StartButton" starts the game, and every other one is a
		// mission button whose Tagging is its mission number. Mission 1, always unlocked, starts selected.
		Transform levelSelection = sceneSwitcher.GetLevelSelectionScene().transform;
		for(int i=0;i<levelSelection.childCount;i++){
			DialogButton button=levelSelection.GetChild(i).GetComponent<DialogButton>();
			if(button.name=="StartButton"){
				button.TouchDown_Click_Event+=GameStartButton_OnClickListener;
			}
			else{
				button.TouchDown_Click_Event+=missionSelectionButton_OnClickListener;
				if(button.Tagging==1)
					selectedMission=button.gameObject;
			}
		}

		lockedMissionDialog = GameObject.Find ("LockedMissionDialog");
		// Its OK button is hooked up while Find can still reach the dialog, which then stays hidden
		// until a locked mission is clicked.
		lockedMissionDialog.GetComponentInChildren<DialogButton>().TouchDown_Click_Event += lockedMissionOkButton_OnClickListener;
		lockedMissionDialog.SetActive (false);

		//sound
		sound_buttonClick = (AudioClip)Resources.Load("Sound/Button Click2", typeof(AudioClip));
		// The source is added to this object; PlayButtonSound plays through it with PlayOneShot,
		// so quick repeated clicks overlap instead of cutting each other off.
		audio_button = transform.gameObject.AddComponent<AudioSource> ();
		audio_button.clip = sound_buttonClick;
		audio_button.playOnAwake = false;
		audio_button.Stop ();
		audio_button.loop = false;
		audio_button.volume = 1f;
		audio_button.rolloffMode=AudioRolloffMode.Linear;
		
		//rate us dialogues
		ratingDialog = GameObject.Find ("RatingDialog").gameObject;

		// The dialog is hidden first and only reactivated inside the branch, before its buttons
		// are looked up, because GameObject.Find returns only active objects.
		ratingDialog.SetActive (false);
		if (PlayerPrefs.GetInt ("rateus", 0) == 1 && PlayerPrefs.GetInt ("rateus", 0) != 3) {
			ratingDialog.SetActive (true);
			ratingDialog.SendMessage("showRateUs",this.gameObject);
			GameObject.Find("button_likeit").GetComponent<DialogButton>().TouchDown_Click_Event += likeItButton_OnClickListener;
			GameObject.Find("button_notnow").GetComponent<DialogButton>().TouchDown_Click_Event += notNowButton_OnClickListener;
			GameObject.Find("button_bug").GetComponent<DialogButton>().TouchDown_Click_Event += bugButton_OnClickListener;
			// The main menu buttons are turned off while the dialog is up, so only the dialog
			// takes touches.
			EnableButtons(false);
		}
		// A value of 2 shows no dialog and is cleared back to 0.
		if (PlayerPrefs.GetInt ("rateus", 0) == 2) {
			PlayerPrefs.SetInt ("rateus", 0);
		}
		PlayerPrefs.Save ();
	}
	
	void missionSelectionButton_OnClickListener(GameObject sender){
		PlayButtonSound ();
		int mis=sender.GetComponent<DialogButton> ().Tagging;
		// GetInt defaults to 0, so a mission with no saved key counts as locked; with index 1,
		// clicking the button tagged 3 reads "l1m3".
		if (PlayerPrefs.GetInt ("l" + index + "m" + mis) == 1) {
			GameConstants.levelNo=index;
			// The old choice is drawn normal before the sender is marked, which keeps exactly one
			// mission highlighted.
			selectedMission.GetComponent<DialogButton>().Normal();
			sender.GetComponent<DialogButton>().Selected(); 
			selectedMission=sender;
		}
		else {
			// A locked click leaves the current selection as it was and blocks the whole screen
			// behind the dialog.
			sender.GetComponent<DialogButton>().Normal();
			lockedMissionDialog.SetActive (true);
			GameObject[] buttons=GameObject.FindGameObjectsWithTag("Button");
			int count=buttons.Length;
			for(int i=0;i<count;i++){
				buttons[i].gameObject.GetComponent<DialogButton>().SetActive(false);
			}
		}
	}

	public void lockedMissionOkButton_OnClickListener(GameObject sender){
		PlayButtonSound ();
		// The search runs before the dialog is hidden, so tagged buttons inside it are still found
		// and reactivated.
		GameObject[] buttons=GameObject.FindGameObjectsWithTag("Button");
		int count=buttons.Length;
		lockedMissionDialog.SetActive (false);
		
		for(int i=0;i<count;i++){
			buttons[i].gameObject.GetComponent<DialogButton>().SetActive(true);
		}
	}

	public void likeItButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound ();
		// -1 is neither 1 nor 2, so later starts neither show the dialog nor reset the value.
		PlayerPrefs.SetInt ("rateus", -1);
		PlayerPrefs.Save ();
		ratingDialog.SetActive (false);

		EnableButtons (true);
	}

	public void RateusButton_OnClickListener(GameObject sender)
	{
		if(Application.platform == RuntimePlatform.Android){
			PlayButtonSound();
		}
		else{
			PlayButtonSound ();
		}
	}
	
	public void notNowButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound ();
		ratingDialog.SetActive (false);
		EnableButtons (true);
		PlayerPrefs.SetInt ("rateus", 0);
		PlayerPrefs.Save ();
	}
	public void bugButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound ();
		ratingDialog.SetActive (false);
		EnableButtons (true);
		PlayerPrefs.SetInt ("rateus", 0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Turns the Play, More and Store buttons on or off together; the rating handlers pair false
	/// and true calls.
	/// </summary>
	public void EnableButtons(bool val)
	{	
		GameObject.Find ("PlayButton").GetComponent<DialogButton>().SetActive (val);
		GameObject.Find("MoreButton").GetComponent<DialogButton>().SetActive (val);
		GameObject.Find ("StoreButton").GetComponent<DialogButton>().SetActive (val);
	}

	void Update(){
		// On Android the back key acts as Not Now while the rating dialog is visible.
		if (Input.GetKeyUp (KeyCode.Escape) && Application.platform==RuntimePlatform.Android &&
		    gameObject.transform.gameObject.activeSelf) {
			if(ratingDialog!=null)
			{
				if (ratingDialog.activeSelf) {
					notNowButton_OnClickListener (ratingDialog);
				}
				else if(Utils.isInternetConnected()){
				}
			}
			else if(Utils.isInternetConnected()){
			}
		}
	}

	void playButton_OnClickListener (GameObject obj) {
		// The menu scene object is passed to SceneSwitcher, as the Store handler also does.
		sceneSwitcher.LoadLevelSelectionScene (sceneSwitcher.GetMainMenuScene());
		PlayButtonSound ();
	}
	
	void GameStartButton_OnClickListener(GameObject sender){
		PlayButtonSound ();
		// Example: index 1 gives "Level1_Talvonor".
		PlayerPrefs.SetString ("selectedLevel", "Level" + index+"_Talvonor");
		// Saved before loading so the level name persists into the next scene.
		PlayerPrefs.Save();
		Application.LoadLevel ("WeaponSelectionScene");
	}
	
	void storeButton_OnClickListener (GameObject sender) {
		sceneSwitcher.LoadWeaponSelectionScene (sceneSwitcher.GetMainMenuScene());
		PlayButtonSound ();
	}
	void fblikeButton_OnClickListener(GameObject sender){
		PlayButtonSound ();
		// Opens the page in the device's browser.
		Application.OpenURL("https://www.facebook.com/TheSelroBexStudios");
	}
	
	void moreButton_OnClickListener(GameObject obj)
	{
		PlayButtonSound();
	}
	
	void feedbackButton_OnClickListener(GameObject obj)
	{
		PlayButtonSound ();
	}
	
	private void PlayButtonSound()
	{
		audio_button.PlayOneShot(sound_buttonClick);
	}
}
