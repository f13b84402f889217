using UnityEngine;

public class SetGangsterImage : MonoBehaviour {

	// Use this for initialization
	public Sprite[] gangster;
	void Start () {

        // levelNo is 1-based, so the array needs a sprite for every level number used.
        GetComponent<SpriteRenderer>().sprite = gangster[GameConstants.levelNo - 1];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
