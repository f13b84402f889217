/*
 * Runs the extra screen. It shows the saved total cash and the unlocked level count with thousands
 * separators. The Back button and the Android back key both return to weapon selection through
 * SceneSwitcher. Every child of offerButtons is hooked to offerButton_OnClick, which reads the
 * clicked button's Tagging.
 */
using UnityEngine;

public class MoreScene : MonoBehaviour {
	private AudioClip buttonClick;
	private GameObject backButton;
	private Camera cam;
	private int[] offersArray=new int[]{950,4500,14500,29000,49000};
	public AudioClip music_background;
	public GameObject offerButtons;

	//--------------------
	//sounds
	private int index=0;
	private AudioClip sound_buttonClick;
	private AudioSource audio_button;

	private TextMesh text_total_cash;
	private TextMesh text_rank;

	private int totalCash;
	private int totalRank;

	private SceneSwitcher sceneSwitcher;

	void Awake(){
		// The text objects are looked up in Awake, which runs before any Start on the scene.
		text_total_cash = GameObject.Find ("text_total_cash").GetComponent<TextMesh> ();
		text_rank = GameObject.Find ("text_total_rank").GetComponent<TextMesh> ();
	}

	void Start () {
		sceneSwitcher = GameObject.Find ("SceneSwitcher").GetComponent<SceneSwitcher> ();
		text_total_cash.gameObject.SetActive (true);
		text_rank.gameObject.SetActive (true);

		totalCash= PlayerPrefs.GetInt("totalcash");
		// The "n0" format groups digits with no decimals, so 14500 shows as "14,500" under an
		// English culture.
		text_total_cash.text = totalCash.ToString ("n0");
		totalRank = PlayerPrefs.GetInt ("rank");
		// The rank label shows the "unlockedlevels" count, 1 when unset, while the "rank" value is
		// kept in totalRank.
		text_rank.text = PlayerPrefs.GetInt ("unlockedlevels", 1).ToString ("n0");
		cam = GameObject.FindGameObjectWithTag ("HUDCamera").GetComponent<Camera> ();
		backButton = GameObject.Find ("Back Btn");
		backButton.GetComponent<DialogButton> ().TouchDown_Click_Event += backButton_OnClickListener;

		sound_buttonClick = (AudioClip)Resources.Load("Sound/Button Click2", typeof(AudioClip));		
		audio_button = transform.gameObject.AddComponent<AudioSource> ();
		audio_button.clip = sound_buttonClick;
		audio_button.playOnAwake = false;
		audio_button.Stop ();
		audio_button.loop = false;
		audio_button.volume = 1f;
		audio_button.rolloffMode=AudioRolloffMode.Linear;
		// Each child of offerButtons needs a DialogButton component for this hookup.
		for(int i=0;i<offerButtons.transform.childCount;i++){
			GameObject obj=offerButtons.transform.GetChild(i).gameObject;
			obj.GetComponent<DialogButton>().TouchDown_Click_Event+=offerButton_OnClick;
		}
	}

	public void offerButton_OnClick(GameObject sender){
		int offerIndex = sender.GetComponent<DialogButton> ().Tagging;
	}

	public void backButton_OnClickListener(GameObject sender)
	{
		PlayButtonSound ();
		// Passes this screen's scene object, as the main menu does with its own.
		sceneSwitcher.LoadWeaponSelectionScene(sceneSwitcher.GetMoreScene());
	}

	void Update(){
		if (Input.GetKeyUp (KeyCode.Escape) && Application.platform==RuntimePlatform.Android) {
						// The handler never reads its sender, so null is passed.
						backButton_OnClickListener (null);
				}
	}

	private void PlayButtonSound()
	{
		audio_button.PlayOneShot(sound_buttonClick);
	}
}
