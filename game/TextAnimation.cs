/*
 * Types GameConstants.currentObjectiveText into MyText one character at a time, every 0.075
 * seconds, and plays this object's audio for each character at volume 0.1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextAnimation : MonoBehaviour {

	// Use this for initialization
	public string arr;
	public Text MyText;
	void Start () {
	
		arr = GameConstants.currentObjectiveText;
		StartCoroutine(StartTextAnimation());
		audio.volume=0.1f;

	}

	private IEnumerator StartTextAnimation() {
		
		int i = 0;
		while (i<=arr.Length-1) {
			MyText.text += arr[i];
			audio.Play();
			yield return new WaitForSeconds(0.075f);
			i++;
		}

		
	}

	// Update is called once per frame
	void Update () {
	
	}
}
