/*
 * Shows one loading tip per run and reveals it in MyText as growing prefixes every 0.025 seconds.
 * A counter saved in PlayerPrefs under "Tips" picks the tip, and Start advances that counter for
 * the next run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextAnimation2 : MonoBehaviour {
	
	// Use this for initialization
	public string arr;
	public Text MyText;
	string[] array = { "Tip : Finish the target in shortest time to get more stars.", "Tip : The more stars you earn the more experience points you get.", "Tip : Get maximum experience points to stay on top all around the world.", "Tip : Headshot gives you more stars and experience points.", 
		"Tip : Do not shoot the civilians, in that case your mission will be unsuccessful.", "Tip : Always use Recommended Weapon to clear the task.",  "Tip : Upgrading your weapon will give you more control over it." };
	
	int i = 0;
	void Start () {
		
		int tip = PlayerPrefs.GetInt("Tips");
		
		int tip1 = tip;
		
		// The saved counter keeps growing while the modulo picks the tip. A stored 9 with seven
		// tips gives 9 % 7 = 2, which is the third tip, and 10 is saved for the next run.
		tip = tip % array.Length;
		
		arr = array[tip];
		
		MyText.text = string.Empty;
		StartCoroutine(StartTextAnimation());
		audio.volume = 0.1f;
		
		tip1 = tip1 + 1;
		
		PlayerPrefs.SetInt("Tips", tip1);
		
		
		i = 0;
		
	}
	
	public IEnumerator StartTextAnimation() {
		
		
		// i runs from 0 to the full length, so the label goes from empty to the whole tip. The
		// text is set after each wait, so each prefix appears one step late.
		while (i<=arr.Length) {
			
			string temp;
			temp = arr.Substring(0,i);
			
			
			audio.Play();
			yield return new WaitForSeconds(0.025f);
			MyText.text=temp;
			i++;
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
