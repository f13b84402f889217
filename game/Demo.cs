using UnityEngine;

/// <summary>
/// Demo class : Show image using GUI.DrawTexture() and the image will fit every device's screen resolution
/// </summary>


public class Demo : MonoBehaviour {

	public Texture2D background;
	public Texture2D button;
	// Use this for initialization
	void Start () {
	
		

	}
	
	void OnGUI(){

		// Utils.getX/getY scale texture sizes to the current screen so the images fit every
		// resolution.
		GUI.DrawTexture(new Rect(0, 0, Utils.getX(background.width), Utils.getY(background.height)),background);
		GUI.DrawTexture(new Rect(Utils.getX(80), 0, Utils.getX(button.width), Utils.getY(button.height)),button);
	}

}
