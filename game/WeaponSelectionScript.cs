/*
 * Runs a weapon shop screen that shows one gun model, label highlight and power bar at a time for
 * the current index. The player steps through guns with label buttons or arrows, buys a locked gun
 * with saved cash, and chooses the gun taken into play. Ownership is stored in PlayerPrefs as
 * "weaponN" flags (1 means owned), with cash under "totalcash" and the choice under
 * "selectedWeapon". Start must run first because it finds the scene objects, wires the
 * DialogButton events and creates the click sound source. Leaving copies the chosen gun's data
 * into GameConstants and asks SceneSwitcher for the next scene.
 */
using UnityEngine;

public class WeaponSelectionScript : MonoBehaviour {

	private AudioClip buttonClick;

	public GameObject selectButton;

	public GameObject selectedButton;

	public enum WeaponType{L42=0,M21=1,AS50=2};

	/// <summary>
	/// This array is read only for its length, which sets the wrap point for the next arrow.
	/// </summary>
	private WeaponType[] weapons = new WeaponType[]{WeaponType.L42,WeaponType.M21,WeaponType.AS50};

	private GameObject backButton;

	public GameObject[] weaponsArray;

	private Camera cam;

	public AudioClip music_background;

	public GameObject[] weaponsLabelButtons;
		
	public GameObject[] powerBarsArray;

	/// <summary>
	/// index is the gun currently on display and may be locked.
	/// </summary>
	private int index,unlockedIndex;

	private int limit;

	/// <summary>
	/// priceArray, weaponPointsArray and weaponKillPowerArray run parallel to weaponsArray by
	/// index. For example, gun 2 costs 12000.
	/// </summary>
	private int[] priceArray = new int[]{950,4500,12000};

	private int[] weaponPointsArray = new int[]{2,2,2};

	private int[] weaponKillPowerArray = new int[]{13,13,10};

	/// <summary>
	/// This is the gun carried into play; it only ever takes the index of an owned gun or one the
	/// player explicitly selects.
	/// </summary>
	private int lastSelectedIndex;

	private AudioClip sound_buttonClick;

	private AudioSource audio_button;

	private GameObject GunPassButton;

	private GameObject UnlockAllButton;

	private GameObject LOCKED;

	private GameObject BuyButton,GunPassBuyButton;

	private GameObject RestoreButton;

	private GameObject notEnoughCoinsDialog;

	private GameObject obj_Buy;

	private GameObject obj_Cost;

	private TextMesh text_Cost;

	private TextMesh text_total_cash,text_rank;

	private bool isUnlockAll;

	private int totalCash;
	
	private int totalRank;

	private int lockedWeaponNum;

	public GameObject buttonHover;

	private SceneSwitcher sceneSwitcher;

	private bool isZoomButtonClicked;

	public GameObject myGui;


	/// <summary>
	/// Start marks weapon0 as owned on every run, so the first gun is always free.
	/// </summary>
	void Start () {

		isZoomButtonClicked = false;

		sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();

		PlayerPrefs.SetInt("weapon0",1);

		isUnlockAll = true;

		if(PlayerPrefs.GetInt("unlock_all")==1){
			
			isUnlockAll = true;
		}


		// selectedWeapon defaults to 0 when it was never saved. Its value indexes the label, power
		// bar and model arrays, so each array needs at least that many entries plus one.
		index = lastSelectedIndex = PlayerPrefs.GetInt("selectedWeapon");
			
		// Child 0 of each label button is its highlight, and only the current index's highlight is
		// shown.
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);

		obj_Buy = GameObject.Find("text_Buy");
		
		obj_Cost = GameObject.Find("text_Cost");
		
		text_Cost = obj_Cost.GetComponent<TextMesh>();
		
		text_total_cash = GameObject.Find("text_total_cash").GetComponent<TextMesh>();
		
		text_rank = GameObject.Find("text_total_rank").GetComponent<TextMesh>();
		
		totalCash = PlayerPrefs.GetInt("totalcash");
		
		// "n0" formats with group separators and no decimals, so 12000 shows as "12,000" in
		// cultures that use commas.
		text_total_cash.text = totalCash.ToString("n0");

		totalRank = PlayerPrefs.GetInt("rank");
		
		// The rank label shows "unlockedlevels", which defaults to 1.
		text_rank.text = PlayerPrefs.GetInt("unlockedlevels", 1) + "";


		// All models are hidden here and only index's model is shown again below. isUnlockAll,
		// which began true, is cleared if any gun's flag is 0, so it ends true only when every gun
		// is owned.
		for(int i=0;i<weaponsArray.Length;i++) {

			weaponsArray[i].SetActive(false);

			if (PlayerPrefs.GetInt("weapon"+i) == 0){

				isUnlockAll = false;

			}
		}

		// The selected gun's power bar is switched on.
		powerBarsArray[index].SetActive(true);

		for(int i = 0;i < weaponsLabelButtons.Length;i++){

			// The handler reads each button's Tagging to learn which gun index was clicked.
			weaponsLabelButtons[i].GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(WeaponSelectionButton_OnClick);

		}

		weaponsArray[index].SetActive(true);

		limit = weaponsArray.Length;

		cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		
		backButton = GameObject.Find("BackButton");

		GameObject.Find("MoreButton").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(MoreCashButton_OnClickListener);

		obj_Cost.SetActive(false);
			
		UnlockAllButton = GameObject.Find("UnlockAll");
		
		GunPassButton = GameObject.Find("GunPassButton");
		
		iTween.PunchScale(GunPassButton,iTween.Hash("x",GunPassButton.transform.localScale.x+1.0f,"y",GunPassButton.transform.localScale.y+1.0f,"time",0.9f));
		
		LOCKED = GameObject.Find("Locked");
		
		LOCKED.SetActive(false);
		
		UnlockAllButton.SetActive(false);
		
		if(isUnlockAll){

			GunPassButton.SetActive(false);
		}
			
		BuyButton = GameObject.Find("BuyButton");
		
		BuyButton.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(WeaponUnlockButton_OnClick);
		
		RestoreButton = GameObject.Find("RestoreButton");
		
		RestoreButton.SetActive(false);
		
		GunPassBuyButton = GameObject.Find("GunpassBuyButton");
		
		GunPassBuyButton.SetActive(false);
		
		GunPassBuyButton.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(BuyAllWeapons_OnClick);
		GunPassButton.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(BuyAllWeapons_OnClick);
		backButton.GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(backButton_OnClickListener);

		// The click source is added at runtime; PlayButtonSound uses it, so no handler may run
		// before Start.
		sound_buttonClick = (AudioClip) Resources.Load("Sound/Button Click2", typeof(AudioClip));
			
		audio_button = transform.gameObject.AddComponent<AudioSource>();
		
		audio_button.clip = sound_buttonClick;
		
		audio_button.playOnAwake = false;
		
		audio_button.Stop();
		
		audio_button.loop = false;
		
		audio_button.volume = 1.0f;
		
		audio_button.rolloffMode = AudioRolloffMode.Linear;

		// The Buy button stays hidden until a gun label is clicked.
		BuyButton.SetActive(false);

		GunPassBuyButton.SetActive(false);
		
		PlayerPrefs.Save();

			
		if(isUnlockAll){
			obj_Buy.SetActive(false);
			
			GunPassButton.SetActive(false);


		}
	}
	/// <summary>
	/// This behaves exactly as if the label of gunNum had been clicked.
	/// </summary>
	public void showRecommendedGun(int gunNum){

		WeaponSelectionButton_OnClick(weaponsLabelButtons[gunNum]);
	}

	public void GunPassButton_OnClickListener(GameObject sender)
	{

		weaponsArray[index].SetActive(false);

		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);

		UnlockAllButton.SetActive(true);

		PlayButtonSound();

		obj_Cost.gameObject.SetActive(false);

		obj_Buy.gameObject.SetActive(true);

		LOCKED.SetActive(false);

		BuyButton.SetActive(false);
	}
	
	/// <summary>
	/// The purchase itself is not started here; only a log line and the click sound result.
	/// </summary>
	public void BuyAllWeapons_OnClick(GameObject sender)
	{

		Debug.Log("Buy All Weapons ");
		
		PlayButtonSound();
		
	}
	
	/// <summary>
	/// productId is not read. A success marks every gun owned and sets unlock_all, saves, hides all
	/// purchase controls, and re-enables the buttons that Restore turned off.
	/// </summary>
	public void StoreSuccessfullPurchaseEventListener(string productId){
		
			isUnlockAll = true;
		
			for(int i=0;i<weaponsArray.Length;i++) {
		
				PlayerPrefs.SetInt("weapon"+i,1);
			}
		
			PlayerPrefs.SetInt("unlock_all",1);
		
			PlayerPrefs.Save();
		
		
		
			if(LOCKED)LOCKED.SetActive(false);
		
			GunPassButton.SetActive(false);		

			UnlockAllButton.SetActive(false);
		
			BuyButton.SetActive(false);
			
			obj_Cost.SetActive(false);
			
			obj_Buy.SetActive(false);

			enableButtons(true);	
			
	}
	
	public void StoreFailPurchaseEventListener(){
		
		enableButtons(true);
		
	}
	
	/// <summary>
	/// Opens a modal state by hiding the gun and switching off every button's DialogButton.
	/// OkButton_OnClick reverses this state.
	/// </summary>
	public void ShowInsufficientPointDialog(){
		
		notEnoughCoinsDialog.SetActive(true);
		
		weaponsArray[index].SetActive(false);
		
		LOCKED.SetActive(false);
		
		for(int i=0;i<weaponsLabelButtons.Length;i++){
			
			weaponsLabelButtons[i].GetComponent<DialogButton>().SetActive(false);
			
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
			
		}

			backButton.GetComponent<DialogButton>().SetActive(false);

			BuyButton.GetComponent<DialogButton>().SetActive(false);
		
		
		if(!isUnlockAll){
			
			GunPassButton.GetComponent<DialogButton>().SetActive(false);
			
			GunPassBuyButton.GetComponent<DialogButton>().SetActive(false);

			LOCKED.SetActive(false);

			UnlockAllButton.SetActive(false);
			

		}
		
		
		
	}
	
	/// <summary>
	/// The buttons stay disabled until a store success or failure callback re-enables them.
	/// </summary>
	public void RestorButton_OnClick(GameObject sender)
	{
		PlayButtonSound();
		
		enableButtons(false);
		
	}
	
	/// <summary>
	/// The cost label is shown even when no purchase happens.
	/// </summary>
	public void WeaponUnlockButton_OnClick(GameObject sender)
	{

		obj_Cost.gameObject.SetActive(true);

		Debug.Log("WeaponUnlockButton_OnClick");
		
		// With too little cash, or for a gun already owned, nothing is charged and only the cost
		// label and click sound remain.
		if(totalCash < priceArray[index] || PlayerPrefs.GetInt("weapon"+index) == 1)
		{

		}
		else{

			// Example: with 5000 cash and gun 1 priced at 4500, 500 is saved and weapon1 becomes
			// owned. With 4000 cash nothing changes.
			totalCash -= priceArray[index];

			if(totalCash < 0) totalCash = 0;
			
			LOCKED.SetActive(false);
			
			BuyButton.SetActive(false);
	
			obj_Cost.SetActive(false);
			
			PlayerPrefs.SetInt("totalcash",totalCash);
			
			PlayerPrefs.SetInt("weapon"+index,1);
			
			PlayerPrefs.Save();

			// GameConstants is refreshed from the saved value so other screens see the new
			// balance.
			GameConstants.totalCash = PlayerPrefs.GetInt ("totalcash", 0); 
			
			text_total_cash.text = totalCash.ToString("n0");
			bool flag = true;

			// When the loop finds every gun owned, the gun pass and buy labels are hidden for
			// good.
			for(int i=0;i<weaponsArray.Length;i++){
					
					if (PlayerPrefs.GetInt("weapon"+i) == 0){
						
						flag = false;
					}

				}
			if(flag){

				GunPassButton.SetActive(false);

				obj_Buy.SetActive(false);
			}

			
			text_Cost.text = "0";
			
			// index is the gun shown, reached by button or arrows, so the newly bought gun becomes
			// the saved selection.
			lastSelectedIndex = index;
			
			PlayerPrefs.SetInt("selectedWeapon",lastSelectedIndex);

		}

		PlayButtonSound();
	}
	
	
	/// <summary>
	/// Returns from the insufficient-cash dialog, then lets checkedLockedStatus decide whether the
	/// locked label should show.
	/// </summary>
	public void OkButton_OnClick(GameObject sender)
	{
		notEnoughCoinsDialog.SetActive(false);
		
		weaponsArray[index].SetActive(true);
		
		for(int i=0;i<weaponsLabelButtons.Length;i++){
			
			weaponsLabelButtons[i].GetComponent<DialogButton>().SetActive(true);
			
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.GetComponent<DialogButton>().SetActive(true);
			weaponsLabelButtons[i].transform.GetChild(0).gameObject.GetComponent<DialogButton>().SetActive(true);
		}

		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);
		
		backButton.GetComponent<DialogButton>().SetActive(true);

		BuyButton.GetComponent<DialogButton>().SetActive(true);
		
		if(!isUnlockAll){
			
			GunPassButton.GetComponent<DialogButton>().SetActive(true);
			
			GunPassBuyButton.GetComponent<DialogButton>().SetActive(true);
			
			LOCKED.SetActive(false);
		}
		
		checkedLockedStatus();
		
		PlayButtonSound();
	}
	
	/// <summary>
	/// The old index's model, highlight and bar are cleared before index changes, otherwise they
	/// would stay visible. Buy and cost start visible and are hidden again only for an owned gun.
	/// Only an owned gun updates lastSelectedIndex, so a locked gun can be viewed but not carried
	/// into play.
	/// </summary>
	public void WeaponSelectionButton_OnClick(GameObject sender)
	{

		BuyButton.SetActive(true);
		obj_Cost.SetActive(true);

		if(GunPassBuyButton){
			GunPassBuyButton.SetActive(false);
		}
		

		buttonHover.transform.position =  sender.transform.position;

		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);
		
		weaponsArray[index].SetActive(false);
		
		powerBarsArray[index].SetActive(false);
		
		index = sender.GetComponent<DialogButton>().Tagging;
		
		lockedWeaponNum = index;
		
		if(PlayerPrefs.GetInt("weapon"+index) == 1){

			BuyButton.SetActive(false);
			obj_Cost.SetActive(false);
			lastSelectedIndex = index;
			
		}

		weaponsArray[index].SetActive(true);
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);

		powerBarsArray[index].SetActive(true);
		
		PlayButtonSound();
		
		checkSelectedWeapon();
	}
	
	/// <summary>
	/// Saves the gun on display as the choice even when that gun is locked.
	/// </summary>
	public void selectButton_OnClickListener()
	{
		// selectButton and selectedButton are set on the component in the scene.
		selectedButton.SetActive(true);
		selectButton.SetActive(false);

		lastSelectedIndex = index;

		PlayButtonSound();

		PlayerPrefs.SetInt("selectedWeapon",lastSelectedIndex);

		PlayerPrefs.Save();

	}
	
	/// <summary>
	/// Uses lastSelectedIndex rather than index, so simply viewing a locked gun does not change
	/// what is played. The previous scene name decides whether level selection or the main menu
	/// loads.
	/// </summary>
	public void playButton_OnClickListener(GameObject sender)
	{

		PlayButtonSound();
		GameConstants.SelectedWeaponName = weaponsArray[lastSelectedIndex].name;
		
		GameConstants.SelectedWeaponPoints = weaponPointsArray[lastSelectedIndex];
		
		GameConstants.SelectedWeaponKillPower = weaponKillPowerArray[lastSelectedIndex];
		
		Debug.Log ("Selected "+GameConstants.SelectedWeaponName);
		
    if(sceneSwitcher.prevSceneName == "LevelSelectionGUI"){
			
			sceneSwitcher.LoadLevelSelectionScene(sceneSwitcher.GetWeaponSelectionScene());
			
		}else{					
			sceneSwitcher.LoadMainMenuScene(sceneSwitcher.GetWeaponSelectionScene());
		}
		
	}

	public void MoreCashButton_OnClickListener(GameObject sender)
	{ 
		PlayButtonSound();
		
		sceneSwitcher.LoadMoreScene(sceneSwitcher.GetWeaponSelectionScene());		
	}

	/// <summary>
	/// Back is routed through the play handler, so leaving either way stores the same weapon data.
	/// </summary>
	public void backButton_OnClickListener(GameObject sender)
	{

		PlayButtonSound();
		playButton_OnClickListener(null);
		
	}
	
	public void ZoomButtonDown(){
		
		isZoomButtonClicked = true;
		
		myGui.SetActive(false);
		
	}
	
	public void ZoomButtonUp(){
		
		isZoomButtonClicked=false;
		
		myGui.SetActive(true);
		
	}

	/// <summary>
	/// Both log lines run every frame, so exactly one of them prints per frame. On Android, Escape
	/// closes the insufficient-cash dialog if it is open and otherwise acts as back.
	/// </summary>
	void Update(){
	
		if (isZoomButtonClicked)
			
		{
			
			print ("click");
			
			
			
		}
		
		if (!isZoomButtonClicked)
			
		{
			
			print ("notclick");
			
			
			
		}
		
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android) {

			if(notEnoughCoinsDialog && notEnoughCoinsDialog.activeSelf){

				OkButton_OnClick(null);

			}else{

				backButton_OnClickListener(null);

			}
		}
	}
	
	public void nextButton_OnClickListener(GameObject sender)
	{

		PlayButtonSound();

		weaponsArray[index].SetActive(false);
	
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);

		index++;
	
		// Wraps at weapons.Length; with three guns, index 2 becomes 3 and then 0.
		if(index >= weapons.Length){
			index = 0;
		}
		
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);

		weaponsArray[index].SetActive(true);
		
		checkSelectedWeapon();

	}

	public void previousButton_OnClickListener(GameObject sender)
	{

		PlayButtonSound();

		weaponsArray[index].SetActive(false);

		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(false);
	
		index--;
		
		// With three guns, index 0 becomes -1 and then 2.
		if(index < 0){
			index = weaponsArray.Length-1;
		}
		
		weaponsLabelButtons[index].transform.GetChild(0).gameObject.SetActive(true);
		weaponsArray[index].SetActive(true);

		checkSelectedWeapon();
		
	}
	
	/// <summary>
	/// Passes the flag to the DialogButton of every label, back, gun pass, buy, gun pass buy and
	/// restore button.
	/// </summary>
	private void enableButtons(bool flag)
	{
		
		for(int i=0;i<weaponsLabelButtons.Length;i++){
			
			
			weaponsLabelButtons[i].GetComponent<DialogButton>().SetActive(flag);
			
		}
		backButton.GetComponent<DialogButton>().SetActive(flag);

				GunPassButton.GetComponent<DialogButton>().SetActive(flag);
		
				BuyButton.GetComponent<DialogButton>().SetActive(flag);
		
				GunPassBuyButton.GetComponent<DialogButton>().SetActive(flag);
		
				RestoreButton.GetComponent<DialogButton>().SetActive(flag);
		
		
	}
	
	/// <summary>
	/// The label is hidden first and then re-shown only if the flag for the shown gun is 0. A flag
	/// that was never saved also counts as locked. A missing LOCKED object skips the check
	/// entirely.
	/// </summary>
	public void checkedLockedStatus()
	{
		if(LOCKED)
		{
			
			LOCKED.SetActive(false);
			
			if( PlayerPrefs.GetInt("weapon"+index,0) == 0){
				
				LOCKED.SetActive(true);
			}
		}

	}
	
	/// <summary>
	/// An unowned gun shows its price and an owned gun shows "0"; for example, an unowned gun 2
	/// shows "12,000".
	/// </summary>
	public void checkSelectedWeapon()
	{

		if(PlayerPrefs.GetInt("weapon"+index) == 0){
		
			text_Cost.text= priceArray[index].ToString("n0");
		}
		else{
		
			text_Cost.text = "0";
		}

		checkedLockedStatus();
		UnlockAllButton.SetActive(false);
		
	}

	/// <summary>
	/// Hides every purchase control and moves the restore button to where the gun pass button sits.
	/// </summary>
	public void weaponUnlockedAfterPurchase()
	{
		LOCKED.SetActive(false);
		BuyButton.SetActive(false);
		GunPassButton.SetActive(false);
		
		GunPassBuyButton.SetActive(false);
		
		obj_Buy.SetActive(false);
		
		obj_Cost.SetActive(false);
		
		RestoreButton.transform.position = GunPassButton.transform.position;

	}

	/// <summary>
	/// PlayOneShot lets quick successive clicks overlap instead of cutting each other off.
	/// </summary>
	private void PlayButtonSound() 
	{
		
		audio_button.PlayOneShot(sound_buttonClick);
		
	}
}
