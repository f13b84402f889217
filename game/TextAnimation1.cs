/*
 * Types a fixed briefing into MyText one character every 0.025 seconds and plays this object's
 * audio for each character; StorySceneScript stops the coroutine before it loads the menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextAnimation1 : MonoBehaviour {
	
	// Use this for initialization
	public string arr;
	public Text MyText;
	void Start () {
		
		arr = "Hello Agent eM. \n\nYour track record in assassinations is something like a legend around here. Your mission is to finish drug cartel to clean the city from Drugs and other Major Crimes. Clear your tasks and you will be paid to buy new equipment. Best of luck and remember everything you see or do down there NEVER happened.";
		StartCoroutine(StartTextAnimation());
		audio.volume=0.1f;
		
	}
	
	private IEnumerator StartTextAnimation() {
		
		int i = 0;
		// Characters are appended to whatever MyText already holds, so any text set in the scene
		// stays in front of the briefing.
		while (i<=arr.Length-1) {
			MyText.text += arr[i];
			audio.Play();
			yield return new WaitForSeconds(0.025f);
			i++;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
