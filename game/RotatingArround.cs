/*
 * Orbits this object around target's position on the world Y axis, driven by horizontal touch
 * drags. While a finger is down, it rotates directly by each drag and sums the drags in
 * touchXDistance. After release, that sum becomes the spin speed, which shrinks each frame toward
 * a minimum magnitude, so the motion never fully stops. The sign of the drag total sets the spin
 * direction.
 */
using UnityEngine;

public class RotatingArround : MonoBehaviour
{
    public float touchXDistance;
    public float RotationSpeed=2;
    public float touchSpeed = 2;
    public float MinRotationSpeed = 2;
    public float CarDecrementSpeed = 10;
    public float MaxRotationSpeed = 500;
    public GameObject target;
    public Vector2 touchDeltaPosition;
    public Vector2 touchDeltaPositionWindowPercentage;
    public Vector3 pos;



    // Use this for initialization
    void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	    if (Input.touchCount > 0)
	    {
	        var theTouch = Input.GetTouch(0);
	        if (theTouch.phase == TouchPhase.Began)
	        {
	            touchXDistance = 0;
	        }
            touchDeltaPosition = Input.GetTouch(0).deltaPosition;
	        // The division by 1024 and 768 is undone by the multiplication two lines below,
	        // leaving the delta equal to deltaPosition times touchSpeed. For example, a 10-pixel
	        // drag with touchSpeed 2 becomes 20.
	        touchDeltaPositionWindowPercentage.x = touchDeltaPosition.x*100/1024/100;
	        touchDeltaPositionWindowPercentage.y = touchDeltaPosition.y * 100 / 768 / 100;

	        touchDeltaPosition.x = 1024*touchDeltaPositionWindowPercentage.x*touchSpeed;
	        touchDeltaPosition.y = 768*touchDeltaPositionWindowPercentage.y * touchSpeed;
            pos = this.transform.position;
	        Debug.Log("touching " + touchDeltaPosition.x + MinRotationSpeed);
	        touchXDistance += touchDeltaPosition.x;
            // While touching, the angle is the frame's scaled drag times 10 degrees per second,
            // independent of RotationSpeed.
            this.transform.RotateAround(target.transform.position, Vector3.up, touchDeltaPosition.x * Time.deltaTime * 10);	    
	    }
	    else
	    {
	        bool to = false;
	        // After release, a total within plus or minus MinRotationSpeed is snapped to that
	        // minimum with its sign, so a tap or short drag still leaves a slow spin. A total of
	        // exactly zero counts as positive.
	        if (touchXDistance <= MinRotationSpeed && touchXDistance >= 0)
	        {
	            to = true;
	            touchXDistance = MinRotationSpeed;
	            RotationSpeed = touchXDistance; 
	        }
	        else if (touchXDistance >= -1*MinRotationSpeed && touchXDistance < 0)
	        {
                to = true;
                touchXDistance = -1 * MinRotationSpeed;
                RotationSpeed = touchXDistance;
	        }
	        
	        if (!to)
	        {
                Debug.Log("Touch X Distance " + touchXDistance);
                if (touchXDistance > MaxRotationSpeed)
                {
                    touchXDistance = MaxRotationSpeed;
                }
                Debug.Log("Touch X Distance 2" + touchXDistance);
                if (touchXDistance < -1 * MaxRotationSpeed)
                {
                    touchXDistance = -1 * MaxRotationSpeed;
                }
                Debug.Log("Touch X Distance 3" + touchXDistance);
                if (touchXDistance > MinRotationSpeed)
                {
                    Debug.Log("Touch X Distance 3.5" + touchXDistance);
                    // Each frame removes CarDecrementSpeed plus the frame time, stopping at the
                    // MinRotationSpeed floor. For example, 100 with the default 10 at 60 fps drops
                    // to about 89.98.
                    touchXDistance -= Time.deltaTime + CarDecrementSpeed;
                    if (touchXDistance < MinRotationSpeed)
                    {
                        touchXDistance = MinRotationSpeed;
                    }
                    RotationSpeed = touchXDistance;
                }
                else if (touchXDistance < -1 * MinRotationSpeed)
                {
                    Debug.Log("Touch X Distance 3.6" + touchXDistance);

                    touchXDistance += Time.deltaTime + CarDecrementSpeed;
                    if (touchXDistance > -1 * MinRotationSpeed)
                    {
                        touchXDistance = -1 * MinRotationSpeed;
                    }
                    RotationSpeed = touchXDistance;
                }
                Debug.Log("Touch X Distance 4" + touchXDistance);
	        }

	        this.transform.RotateAround(target.transform.position, Vector3.up, RotationSpeed * Time.deltaTime);

	    }
	}
}
