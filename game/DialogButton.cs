/*
 * Makes a sprite behave as a touch button seen through a HUD camera. A press that raycasts onto
 * this collider shrinks it with an elastic tween and shows texture2. Release restores the scale
 * and texture1, and raises TouchDown_Click_Event only if the release ray still hits the pressed
 * object. Start can stretch the scale and x position to fit the screen aspect, then stores the
 * result as the rest size. SetActive turns off all input handling; SetDisable removes only the
 * visual feedback, and clicks still fire.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {
	

	public bool MultiresPosition = true;
	public bool MultiresScale = true;
	/// <summary>
	/// Reference resolution for makeMultiresolution; only the ratio between the two values matters.
	/// </summary>
	public int DefaultScreenHeight = 640;
	public int DefaultScreenWidth = 960;
	
	private bool isActive = true;
	public Sprite texture1;
	public Sprite texture2;

	private bool isTouchDown;

	/// <summary>
	/// Subtracted from the rest scale while pressed. For example, a rest scale of 1 with 0.5 gives
	/// 0.5.
	/// </summary>
	public float offsetX = 0.5f;
	public float offsetY = 0.5f;
	public bool hasTexture;
	private bool disabled;
	private SpriteRenderer render;
	public event System.Action<GameObject> TouchDown_Click_Event;
	public Camera cam;
	private Transform selected;
	private float px,py;
	public int Tagging;
	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(cam==null)
		{			
			cam=GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
		
		if (MultiresScale && MultiresPosition) {
			makeMultiresolution (true, true);
		} else if (MultiresPosition) {
			makeMultiresolution (false, true);
		} else if (MultiresScale) {
			makeMultiresolution (true, false);
		}
		
		// Read after makeMultiresolution, so the rest scale includes the aspect stretch.
		px = transform.localScale.x;
		py = transform.localScale.y;
		render =(SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
	}
	
	public void SetActive(bool s){
		isActive=s;
	}
		
	public bool GetActive (){
		return isActive;
	}
	
	public void SetDisable(bool s){
		disabled=s;
	}
	
	public bool isDisabled (){
		return disabled;
	}
	
	public void Normal(){
		if(hasTexture){
			render.sprite = texture1;
		}
	}
	
	public void Selected(){
		if(hasTexture){
			render.sprite = texture2;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isActive){
			
			// create
			Ray r = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			Vector2 mp=new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y);

			// Only a press that lands on this exact transform within 100 units selects it, and
			// selected then tracks that press until release.
			if(Input.GetMouseButtonDown(0) && Physics.Raycast(r, out hit, 100.0f) && hit.collider.transform==transform)
			{
				selected=transform;
				isTouchDown = true;

				if(!disabled){
					if(hasTexture){
						render.sprite = texture2;
					}
					iTween.ScaleTo(gameObject, iTween.Hash("x",px-offsetX, "y", py-offsetY,"time",.4f, "easetype", iTween.EaseType.easeOutElastic));
				}
			}
			// While the press stays on the button, this restarts the shrink tween every frame.
			if(Input.GetMouseButton(0) && selected!=null && !disabled)
			{
				if(Physics.Raycast(r, out hit, 100.0f) && selected==hit.collider.transform)
				{
					if(isTouchDown){
						if(hasTexture){
							render.sprite = texture2;
						}
						iTween.ScaleTo(gameObject, iTween.Hash("x",px-offsetX, "y", py-offsetY,"time",.4f, "easetype", iTween.EaseType.easeOutElastic));
					}
					else
					{
						iTween.ScaleTo(gameObject, iTween.Hash("x",px, "y", py,"time",.4f, "easetype", iTween.EaseType.easeOutElastic));
					}
				}
			}
			else if(Input.GetMouseButtonUp(0) && selected!=null)
			{
				if(isTouchDown){
					
					isTouchDown = false;
					if(!disabled){
						iTween.ScaleTo(gameObject, iTween.Hash("x",px, "y", py,"time",.4f, "easetype", iTween.EaseType.easeOutElastic));
						if(hasTexture){						
							render.sprite = texture1;
						}
					}
				}
				
				// The click fires even when disabled, as long as the release ray hits the
				// transform that was pressed. Releasing anywhere else cancels the click.
				if(Physics.Raycast(r, out hit, 100.0f))
					if(TouchDown_Click_Event!=null && selected==hit.collider.transform)
						TouchDown_Click_Event(gameObject);
				selected=null;
			}
			
		}
	}

	/// <summary>
	/// Builds a GUI-space rect centred on the sprite's screen position. The y value is flipped
	/// because the GUI origin is at the top left.
	/// </summary>
	Rect createRect(){
		
		return new Rect (
			
			cam.WorldToScreenPoint(this.transform.position).x - ((Utils.getX(render.sprite.rect.width)/2)),
			Screen.height - cam.WorldToScreenPoint(this.transform.position).y - (Utils.getY(render.sprite.rect.height) / 2),
			Utils.getX(render.sprite.textureRect.width) ,
			Utils.getY(render.sprite.textureRect.height) );	
		
	}



	/// <summary>
	/// Stretches x by (DefaultScreenHeight / DefaultScreenWidth) * (screen width / screen height).
	/// With the 960x640 defaults on a 1920x1080 screen, that is 0.667 * 1.778, about 1.19, so an x
	/// scale of 1 becomes about 1.19. The y scale is left unchanged.
	/// </summary>
	public void makeMultiresolution (bool MultiresScale, bool MultiresPosition) {
		
		float screenwidth  = Screen.width;
		float screenHeight = Screen.height;
		
		float localScaleX    = transform.localScale.x;
		float localScaleY    = transform.localScale.y;
		
		
		float keepRatioLocalScaleX = localScaleX * this.DefaultScreenHeight / this.DefaultScreenWidth * (screenwidth / screenHeight);
		float keepRatioLocalScaleY = localScaleY * this.DefaultScreenWidth / this.DefaultScreenHeight * (screenwidth / screenHeight);
		if (MultiresScale)
			transform.localScale = new Vector3 (keepRatioLocalScaleX, transform.localScale.y, transform.localScale.z);
		
		
		if (MultiresPosition) {
			// Multiplies local x by the same factor, so on that screen a button 2 units from the
			// centre moves to about 2.37.
			float keepRatioPositionX = transform.localPosition.x * this.DefaultScreenHeight / this.DefaultScreenWidth * (screenwidth / screenHeight);
			transform.localPosition = new Vector3(keepRatioPositionX,transform.localPosition.y,transform.localPosition.z);
			}
		
		
	}



}
