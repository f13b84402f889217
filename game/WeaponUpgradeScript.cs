/*
 * Runs a weapon upgrade panel with four slots (bullet, clip, scope, grip) for up to three guns,
 * keeping all progress in PlayerPrefs. A slot button stores its slot number in
 * selectedupgradedbutton and shows the next price, and Update then lights the matching highlight
 * and copies the gun chosen elsewhere from the SelectedGun key. UpgradedButtonClicked buys the
 * chosen slot: it reads the level key "Gun<n><Slot>", checks totalcash against the price, raises
 * the level, adds to the slot's stat and the gun's upgrade counter, then deducts the cash. Levels
 * start at 1 and index the price tables as level - 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponUpgradeScript : MonoBehaviour {

	/// <summary>
	/// Highlight objects, one per slot: Update shows exactly one of them once a slot is chosen, and
	/// Start hides all of them before that.
	/// </summary>
	public GameObject scopeSelected;
	public GameObject BulletSelected;
	public GameObject gripSelected;
	public GameObject clipSelected;

	/// <summary>
	/// Shows the price of the chosen slot's next level, or "Maxed Out".
	/// </summary>
	public Text upgradeText;

	/// <summary>
	/// Chosen slot: 0 none, 1 bullet, 2 clip, 3 scope, 4 grip; only the four slot button handlers
	/// set it.
	/// </summary>
	private int selectedupgradedbutton;

	/// <summary>
	/// Gun whose price table and keys are used; it is 0 until the first Update copies it from the
	/// SelectedGun key.
	/// </summary>
	private int selectedGun;

	/// <summary>
	/// Price of the next level, indexed by current level minus one, so gun 1 at level 1 costs 50;
	/// index 3 holds 0, the value shown at level 4 after all three upgrades are bought.
	/// </summary>
	int[] gun1upgradeprices = new int[4]{50,150,250,0};
	int[] gun2upgradeprices = new int[4]{350,500,1000,0};
	int[] gun3upgradeprices = new int[4]{1250,1750,2500,0};

	void Start(){
		// With no slot chosen, no highlight shows and UpgradedButtonClicked buys nothing until a
		// slot button is pressed.
		selectedupgradedbutton = 0;
		disableall();
	}

	void disableall(){
		BulletSelected.SetActive(false);
		clipSelected.SetActive(false);
		scopeSelected.SetActive(false);
		gripSelected.SetActive(false);
	}
	void Update(){


		// A level-4 slot shows its table price 0 as "0"; this replaces it with "Maxed Out" on the
		// next frame, for example after clicking the button of a maxed slot.
		if (upgradeText.text.Equals ("0")) {
			upgradeText.text = "Maxed Out";
		}
		// Picks up a gun change saved by another screen; an unset key falls back to gun 1.
		if(selectedGun != PlayerPrefs.GetInt("SelectedGun",1)){
			selectedGun = PlayerPrefs.GetInt("SelectedGun",1);
		}
		// Each branch shows one highlight and hides the other three; with slot 0 the highlights
		// stay as Start left them.
		if (selectedupgradedbutton == 1) {
			BulletSelected.SetActive (true);
			clipSelected.SetActive(false);
			scopeSelected.SetActive(false);
			gripSelected.SetActive(false);
		} 
		else if (selectedupgradedbutton == 2) {

			BulletSelected.SetActive (false);
			clipSelected.SetActive(true);
			scopeSelected.SetActive(false);
			gripSelected.SetActive(false);
		} 
		else if (selectedupgradedbutton == 3) {

			BulletSelected.SetActive (false);
			clipSelected.SetActive(false);
			scopeSelected.SetActive(true);
			gripSelected.SetActive(false);
		}
		else if (selectedupgradedbutton == 4) {
			BulletSelected.SetActive (false);
			clipSelected.SetActive(false);
			scopeSelected.SetActive(false);
			gripSelected.SetActive(true);
		}
	}

	/// <summary>
	/// Returns the next-level price for a slot name as text, using the same key and table as the
	/// purchase code, for example "500" for gun 2 with Gun2Clip at 2; a gun number outside 1–3
	/// gives an empty string.
	/// </summary>
	private string getUpgradeText(string item){

		string temp = string.Empty;
		if(selectedGun == 1){
			temp = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+item,1) - 1].ToString();
		}
		else if(selectedGun == 2){
			temp =gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+item,1) - 1].ToString();
		}
		else if (selectedGun == 3) {
			temp = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+item,1) - 1].ToString();
		}
		return temp;
	}


	public void UpgradedButtonClicked(){
		// The screen is logged on every click, before the slot is checked, so clicks with no slot
		// chosen are logged too.
		ConsoliAds.Instance.LogScreen("Weapon Upgraded");
		// The four slot branches run the same steps and differ only in the level key and the stat
		// key they use.
		if(selectedupgradedbutton == 1){
			// A missing totalcash key reads as 0, so with no stored cash only a zero price passes
			// the check below.
			int cash = PlayerPrefs.GetInt("totalcash");
			int price = 0;
			if(selectedGun == 1){
				price = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Bullet",1) - 1];
			}
			else if(selectedGun == 2){
				price = gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Bullet",1) - 1];
			}
			else if (selectedGun == 3) {
				price = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Bullet",1) - 1];
			}
			// At level 4 the price is 0, so this check passes even with no cash. The level <= 3
			// check below then skips the purchase, and only the click sound plays.
			if (cash >= price) {
				int level = PlayerPrefs.GetInt("Gun" + selectedGun + "Bullet", 1);
				if (level <= 3) {
					PlayerPrefs.SetInt("Gun" + selectedGun + "Bullet", level + 1);
					// level holds the value from before the raise, so level 3 has just become 4
					// and there is no next price to show.
					if (level == 3)
						upgradeText.text = "Maxed Out";
					else 
						upgradeText.text =getUpgradeText("Bullet");
					
					
					float bulletinfo;
					float sizeincrease = 0.1f;
					if(selectedGun == 2){
						sizeincrease = 0.4f;
					}
					else if (selectedGun == 3) {
						sizeincrease = 0.7f;
					}

					// The per-gun start value (0.1, 0.4 or 0.7) is used only while the key does
					// not exist; each purchase adds 0.1, so gun 2's first bullet upgrade stores
					// 0.4 + 0.1 = 0.5.
					bulletinfo =  PlayerPrefs.GetFloat ("bulletinfo"+selectedGun, sizeincrease);
					bulletinfo = bulletinfo + 0.1f;
					PlayerPrefs.SetFloat ("bulletinfo"+selectedGun, bulletinfo);

					// All three counters are read, but only the selected gun's counter is raised
					// by one and written back, stored as a float.
					float gun1upgradenumber = PlayerPrefs.GetFloat("Gun1Upgrades");
					float gun2upgradenumber = PlayerPrefs.GetFloat("Gun2Upgrades");
					float gun3upgradenumber = PlayerPrefs.GetFloat("Gun3Upgrades");
					if(selectedGun == 1){
						gun1upgradenumber = gun1upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun1Upgrades",gun1upgradenumber);
					}
					else if(selectedGun == 2){
						gun2upgradenumber = gun2upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun2Upgrades",gun2upgradenumber);
					}
					else if(selectedGun == 3){
						gun3upgradenumber = gun3upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun3Upgrades",gun3upgradenumber);
					}

					print ("here");
					// Cash is deducted only after the level and stats are saved. The earlier cash
					// >= price check keeps the total from going below zero.
					cash = cash - price;
					PlayerPrefs.SetInt ("totalcash", cash);

				}
				// Plays whenever the cash check passes, including on a maxed slot where nothing
				// was bought.
				GameObject.Find("UpgradeBtnClickSound").audio.Play();
			} else {
                // The shared not-enough-cash dialog gets the upgrade variant of its image from
                // NewWeaponSelectionScript before that script starts the dialog's show animation.
                GameObject.Find("NotEnoughCashDialog").transform.GetChild(0).GetComponent<Image>().sprite = GameObject.FindObjectOfType<NewWeaponSelectionScript>().upgradeNotCashdialog;
                GameObject.FindObjectOfType<NewWeaponSelectionScript>().notEnoughCashDialogAnimStart();
                GameObject.Find("btnClickSound").audio.Play();
			}
		} else if(selectedupgradedbutton == 2){
			int cash = PlayerPrefs.GetInt("totalcash");
			int price = 0;
			if(selectedGun == 1){
				price = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Clip",1) - 1];
			}
			else if(selectedGun == 2){
				price = gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Clip",1) - 1];
			}
			else if (selectedGun == 3) {
				price = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Clip",1) - 1];
			}
			// Same check and steps as the bullet branch, with the Clip level key and the clipinfo
			// stat key.
			if (cash >= price) {
				int level = PlayerPrefs.GetInt("Gun"+selectedGun +"Clip",1);
				if(level <= 3)
				{
					PlayerPrefs.SetInt("Gun"+selectedGun +"Clip",level+1);
					if(level == 3)
						upgradeText.text = "Maxed Out";
					else 
						upgradeText.text =getUpgradeText("Clip");
					float clipinfo;
					float sizeincrease = 0.1f;
					if(selectedGun == 2){
						sizeincrease = 0.4f;
					}
					else if (selectedGun == 3) {
						sizeincrease = 0.7f;
					}

					clipinfo =  PlayerPrefs.GetFloat ("clipinfo"+selectedGun, sizeincrease);
					clipinfo = clipinfo + 0.1f;
					PlayerPrefs.SetFloat ("clipinfo"+selectedGun, clipinfo);


					float gun1upgradenumber = PlayerPrefs.GetFloat("Gun1Upgrades");
					float gun2upgradenumber = PlayerPrefs.GetFloat("Gun2Upgrades");
					float gun3upgradenumber = PlayerPrefs.GetFloat("Gun3Upgrades");
					if(selectedGun == 1){
						gun1upgradenumber = gun1upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun1Upgrades",gun1upgradenumber);
					}
					else if(selectedGun == 2){
						gun2upgradenumber = gun2upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun2Upgrades",gun2upgradenumber);
					}
					else if(selectedGun == 3){
						gun3upgradenumber = gun3upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun3Upgrades",gun3upgradenumber);
					}
					cash = cash - price;
					PlayerPrefs.SetInt("totalcash",cash);

				}

				GameObject.Find("UpgradeBtnClickSound").audio.Play();
			} else {
                GameObject.Find("NotEnoughCashDialog").transform.GetChild(0).GetComponent<Image>().sprite = GameObject.FindObjectOfType<NewWeaponSelectionScript>().upgradeNotCashdialog;
                GameObject.FindObjectOfType<NewWeaponSelectionScript>().notEnoughCashDialogAnimStart();
                GameObject.Find("btnClickSound").audio.Play();
			}
		} else if(selectedupgradedbutton == 3){
			int cash = PlayerPrefs.GetInt("totalcash");
			int price = 0;
			if(selectedGun == 1){
				price = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Scope",1) - 1];
			}
			else if(selectedGun == 2){
				price = gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Scope",1) - 1];
			}
			else if (selectedGun == 3) {
				price = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Scope",1) - 1];
			}
			// Same check and steps as the bullet branch, with the Scope level key and the
			// scopeinfo stat key.
			if (cash >= price) {
				int level = PlayerPrefs.GetInt("Gun"+selectedGun +"Scope",1);
				if(level <= 3)
				{
					PlayerPrefs.SetInt("Gun"+selectedGun +"Scope",level+1);
					if(level == 3)
						upgradeText.text = "Maxed Out";
					else 
						upgradeText.text =getUpgradeText("Scope");
					float scopeinfo;
					float sizeincrease = 0.1f;
					if(selectedGun == 2){
						sizeincrease = 0.4f;
					}
					else if (selectedGun == 3) {
						sizeincrease = 0.7f;
					}

					scopeinfo =  PlayerPrefs.GetFloat ("scopeinfo"+selectedGun, sizeincrease);
					scopeinfo = scopeinfo + 0.1f;
					PlayerPrefs.SetFloat ("scopeinfo"+selectedGun, scopeinfo);

					float gun1upgradenumber = PlayerPrefs.GetFloat("Gun1Upgrades");
					float gun2upgradenumber = PlayerPrefs.GetFloat("Gun2Upgrades");
					float gun3upgradenumber = PlayerPrefs.GetFloat("Gun3Upgrades");
					if(selectedGun == 1){
						gun1upgradenumber = gun1upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun1Upgrades",gun1upgradenumber);
					}
					else if(selectedGun == 2){
						gun2upgradenumber = gun2upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun2Upgrades",gun2upgradenumber);
					}
					else if(selectedGun == 3){
						gun3upgradenumber = gun3upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun3Upgrades",gun3upgradenumber);
					}
					cash = cash - price;
					PlayerPrefs.SetInt("totalcash",cash);

				}

				GameObject.Find("UpgradeBtnClickSound").audio.Play();
			} else {
                GameObject.Find("NotEnoughCashDialog").transform.GetChild(0).GetComponent<Image>().sprite = GameObject.FindObjectOfType<NewWeaponSelectionScript>().upgradeNotCashdialog;
                GameObject.FindObjectOfType<NewWeaponSelectionScript>().notEnoughCashDialogAnimStart();
                GameObject.Find("btnClickSound").audio.Play();
			}
		}
		else if(selectedupgradedbutton == 4){
			int cash = PlayerPrefs.GetInt("totalcash");
			int price = 0;
			if(selectedGun == 1){
				price = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Grip",1) - 1];
			}
			else if(selectedGun == 2){
				price = gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Grip",1) - 1];
			}
			else if (selectedGun == 3) {
				price = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Grip",1) - 1];
			}
			// Same check and steps as the bullet branch, with the Grip level key and the gripinfo
			// stat key.
			if (cash >= price) {
				int level = PlayerPrefs.GetInt("Gun"+selectedGun +"Grip",1);
				if(level <= 3)
				{
					PlayerPrefs.SetInt("Gun"+selectedGun +"Grip",level+1);
					if(level == 3)
						upgradeText.text = "Maxed Out";
					else 
						upgradeText.text =getUpgradeText("Grip");
					float gripinfo;
					float sizeincrease = 0.1f;
					if(selectedGun == 2){
						sizeincrease = 0.4f;
					}
					else if (selectedGun == 3) {
						sizeincrease = 0.7f;
					}

					gripinfo =  PlayerPrefs.GetFloat ("gripinfo"+selectedGun, sizeincrease);
					gripinfo = gripinfo + 0.1f;
					PlayerPrefs.SetFloat ("gripinfo"+selectedGun, gripinfo);


					float gun1upgradenumber = PlayerPrefs.GetFloat("Gun1Upgrades");
					float gun2upgradenumber = PlayerPrefs.GetFloat("Gun2Upgrades");
					float gun3upgradenumber = PlayerPrefs.GetFloat("Gun3Upgrades");
					if(selectedGun == 1){
						gun1upgradenumber = gun1upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun1Upgrades",gun1upgradenumber);
					}
					else if(selectedGun == 2){
						gun2upgradenumber = gun2upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun2Upgrades",gun2upgradenumber);
					}
					else if(selectedGun == 3){
						gun3upgradenumber = gun3upgradenumber + 1;
						PlayerPrefs.SetFloat("Gun3Upgrades",gun3upgradenumber);
					}
					cash = cash - price;
					PlayerPrefs.SetInt("totalcash",cash);
				}

				GameObject.Find("UpgradeBtnClickSound").audio.Play();
			} else {
                GameObject.Find("NotEnoughCashDialog").transform.GetChild(0).GetComponent<Image>().sprite = GameObject.FindObjectOfType<NewWeaponSelectionScript>().upgradeNotCashdialog;
                GameObject.FindObjectOfType<NewWeaponSelectionScript>().notEnoughCashDialogAnimStart();
                GameObject.Find("btnClickSound").audio.Play();
			}
		}
	}

	/// <summary>
	/// Selecting a slot only updates the shown price, and buying needs a separate
	/// UpgradedButtonClicked call; with Gun2Bullet unset the level reads 1, so gun 2 shows 350.
	/// </summary>
	public void bulletbuttonclicked(){
		GameObject.Find("btnClickSound").audio.Play();
		selectedupgradedbutton = 1;
		if(selectedGun == 1){
			upgradeText.text = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Bullet",1) - 1].ToString();
		}
		else if(selectedGun == 2){
			upgradeText.text =gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Bullet",1) - 1].ToString();
		}
		else if (selectedGun == 3) {
			upgradeText.text = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Bullet",1) - 1].ToString();
		}
	}

	/// <summary>
	/// Clip counterpart of bulletbuttonclicked, reading the Clip level key.
	/// </summary>
	public void clipbuttonclicked(){
		GameObject.Find("btnClickSound").audio.Play();
		selectedupgradedbutton = 2;
		if(selectedGun == 1){
			upgradeText.text = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Clip",1) - 1].ToString();
		}
		else if(selectedGun == 2){
			upgradeText.text =gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Clip",1) - 1].ToString();
		}
		else if (selectedGun == 3) {
			upgradeText.text = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Clip",1) - 1].ToString();
		}
	}

	/// <summary>
	/// Scope counterpart of bulletbuttonclicked, reading the Scope level key.
	/// </summary>
	public void scopebuttonclicked(){
		GameObject.Find("btnClickSound").audio.Play();
		selectedupgradedbutton = 3;
		if(selectedGun == 1){
			upgradeText.text = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Scope",1) - 1].ToString();
		}
		else if(selectedGun == 2){
			upgradeText.text =gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Scope",1) - 1].ToString();
		}
		else if (selectedGun == 3) {
			upgradeText.text = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Scope",1) - 1].ToString();
		}
	}
	/// <summary>
	/// Grip counterpart of bulletbuttonclicked, reading the Grip level key.
	/// </summary>
	public void gripbuttonclicked(){
		GameObject.Find("btnClickSound").audio.Play();
		selectedupgradedbutton = 4;
		if(selectedGun == 1){
			upgradeText.text = gun1upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Grip",1) - 1].ToString();
		}
		else if(selectedGun == 2){
			upgradeText.text =gun2upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Grip",1) - 1].ToString();
		}
		else if (selectedGun == 3) {
			upgradeText.text = gun3upgradeprices[PlayerPrefs.GetInt("Gun"+selectedGun+"Grip",1) - 1].ToString();
		}
	}
}
