/*
 * Draws a draggable zoom handle with the immediate-mode GUI and maps its vertical position to the
 * main camera's field of view. Update turns mouse, Space key or first-touch input into down, move
 * and up calls. A press inside the handle's rect starts a drag, moves slide the rect and set the
 * field of view while isZoom is on, and release ends the drag. The rect is kept in GUI
 * coordinates, with the origin at the top left, so input y is flipped with Screen.height - y
 * before it is compared.
 */
using UnityEngine;

public class ZoomAdjuster : MonoBehaviour {
	public bool isZoom;
	private bool isZooming;
	private Rect zoomAdjustRect;
	public Texture2D zoomAdjuster;

	private bool isTouchingPressed;
	private bool isZoomAdjusterPressed;

	void Start () {
		zoomAdjustRect = new Rect(Screen.width/2 + Utils.getX(240),Screen.height-Utils.getY(530-zoomAdjuster.height/2),Utils.getX(zoomAdjuster.width),Utils.getY(zoomAdjuster.height));
	}
	
	void Update () {

		int touchCount;
		touchCount = Input.touchCount;
		
		if (Application.platform != RuntimePlatform.IPhonePlayer &&
		    Application.platform != RuntimePlatform.Android) {
			if(Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.Space)) {
				OnTouchDown(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			} else if(Input.GetMouseButton(0)) {
				OnTouchMoved(new Vector2(Input.mousePosition.x,Input.mousePosition.y),new Touch());
			} else {
				OnTouchUp(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			}
		} else {
			
			if (touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Began) {
					OnTouchDown(touch.position);
				}
				if (touch.phase == TouchPhase.Moved) {
					OnTouchMoved(touch.position,touch);
				} else if (touch.phase == TouchPhase.Ended) {
					OnTouchUp(touch.position);
				}
			}
		}
	}

	void OnTouchDown (Vector2 touch) {
		if(isInBounds(zoomAdjustRect,touch)) {
			isZoomAdjusterPressed = true;
		}
	}


	void OnTouchMoved (Vector2 touch, Touch touchFinger) {

				if (isZoom && isZoomAdjusterPressed) {

						float starty = Utils.getY(210 - zoomAdjuster.height/2);
						float endy = Utils.getY(510 - zoomAdjuster.height/2);

						float posy = Mathf.Clamp(touch.y, starty, endy);
						int z = Mathf.FloorToInt(Screen.height - posy - Utils.getY(zoomAdjuster.height / 2));
						int a = Mathf.FloorToInt(zoomAdjustRect.y);
						// The field of view spans 18 degrees over the drag range: posy at endy
						// gives 30, posy at starty gives 30 - 18 = 12, and halfway gives 21.
						float fovincreasefactorperunit = 18f/(endy-starty);
						// If the handle's top edge would not move, the field of view and the rect
						// are left unchanged.
						if(z == a){
							return;
						}
						else if(z > a){
								// Both branches compute the same linear mapping from posy to the
								// field of view.
								Camera.main.fieldOfView = 30f + fovincreasefactorperunit * (posy - endy);
						}
						else if(z < a){
							Camera.main.fieldOfView = 30f - fovincreasefactorperunit * (endy - posy);
						
						}

						zoomAdjustRect.position = new Vector2 (zoomAdjustRect.x, Screen.height - posy - Utils.getY(zoomAdjuster.height / 2));
				}

	}

	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp (angle, min, max);
	}

	void OnTouchUp (Vector2 touch) {
		if(isZoomAdjusterPressed) {
			isZoomAdjusterPressed = false;
		}
	}
	void OnGUI() { 
						if (isZoom) {
								GUI.DrawTexture (zoomAdjustRect, zoomAdjuster);
						}
				} 
	bool isInBounds(Rect rect,Vector2 position) {
		// Converts screen y, which grows upward, to GUI y, which grows downward, to match
		// zoomAdjustRect.
		Vector2 temp = new Vector2(position.x,Screen.height - position.y);
		return rect.Contains(temp);
	}

	void OnApplicationQuit() {
		
	}
}
