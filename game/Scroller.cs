/*
 * Lets the player drag this object horizontally with the mouse or a touch. Its x is kept between
 * the position it had at the first drag and that position minus levelWidth, which Start adjusts
 * through Utils.getMultiResX.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {

    
    private Vector3 startingPoint; 
    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 scanPos;
    private Vector3 diff;
    private float levelWidth = 11.3f;
    public Camera cam;
    private bool isTouching;
    private float lastPos = -100;
    private float origionalPos = -100;           

	// Use this for initialization
	void Start () {
	    levelWidth = Utils.getMultiResX(levelWidth);
	}
    
	// Update is called once per frame
	void Update () {

	}

    void OnMouseDown()
	{
        scanPos = this.transform.position;
        screenPoint = cam.WorldToScreenPoint(scanPos);
        // offset keeps the grabbed point fixed under the pointer. OnMouseDrag calls this again
        // after each move so the offset is refreshed from the new position.
        offset = scanPos - cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));         
	}

    void OnMouseDrag()
    {
		// The value -100 marks the start position as unset; it is captured on the first drag only.
		if(origionalPos == -100)
		{
			origionalPos = transform.position.x;
		}
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);        
        Vector3 curPosition = cam.ScreenToWorldPoint(curScreenPoint) + offset;        
        print(levelWidth);
        transform.position = new Vector3(Mathf.Clamp(curPosition.x,origionalPos -levelWidth ,origionalPos), transform.position.y, transform.position.z);
        OnMouseDown();
    }

}
