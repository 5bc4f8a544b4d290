/*
 * Virtual thumb stick: a grab records where the finger met the stick, dragging moves the stick
 * with that offset but clamps it within radius of its rest position, and release snaps it back;
 * GetPosition turns the displacement into a normalized input vector.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoyStick : MonoBehaviour {
    public float radius = 3.0f;
    private Vector3 oldPosition;
    

    public GameObject cameraObject;
    /// <summary>
    /// Id of the touch that grabbed the stick, -1 when none; only that touch can drag or release
    /// it.
    /// </summary>
    private float fingerId = -1;
    private Camera _camera;
    float dist;
    Vector3 v3Offset;
    Plane plane;
    float distanceOffset;
    
    Ray ray;
    RaycastHit hit;


	// Use this for initialization
	void Start () {
        oldPosition = transform.position;
        _camera = cameraObject.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
       
        // Snaps to rest each frame once the game ends; the input handling below still runs in the
        // same frame.
        if (Constants.gameover || Constants.gamecomplete)
        {
            transform.position = oldPosition;
        }

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                ray = _camera.ScreenPointToRay(Input.GetTouch(i).position);
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    if (Physics.Raycast(ray, out hit))
                    {
                        if ((hit.collider != null) && hit.collider.transform == transform)
                        {
                            fingerId = Input.GetTouch(i).fingerId;
                            OnMouseDownEvent(Input.GetTouch(i).position);
                        }
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    if (Input.GetTouch(i).fingerId == fingerId)
                    {
                        OnMouseDragEvent(Input.GetTouch(i).position);
                    }
                }
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    if (Input.GetTouch(i).fingerId == fingerId)
                    {
                        OnMouseUpEvent(Input.GetTouch(i).position);
                        fingerId = -1;
                    }
                }
            }
        }
        else
        {
            // On desktop the click is not tested against the stick's collider, so a press anywhere
            // grabs it.
            ray = _camera.ScreenPointToRay(Input.mousePosition);
            if (Input.GetMouseButtonDown(0))
            {
                OnMouseDownEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            if (Input.GetMouseButton(0))
            {
                OnMouseDragEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            if (Input.GetMouseButtonUp(0))
            {
                OnMouseUpEvent(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
        }
	}
   

    /// <summary>
    /// Example with radius 3: a displacement of (1.5, 0, 0) returns (0.5, 0, 0), and the clamp in
    /// dragging keeps the magnitude at most 1.
    /// </summary>
    public Vector3 GetPosition()
    {
        Vector3 offset = transform.position - oldPosition;
        return offset / radius;
    }


    void OnMouseDownEvent(Vector2 touch)
    {
        // The drag plane passes through the stick and faces along the camera's view, and it is set
        // only here, so dragging relies on a prior grab.
        plane.SetNormalAndPosition(_camera.transform.forward, transform.position);
        Ray touchRay = _camera.ScreenPointToRay(touch);
        float dist;
        plane.Raycast(touchRay, out dist);
        // Keeping the gap between stick centre and touch point stops the stick jumping under the
        // finger when grabbed off-centre.
        v3Offset = transform.position - touchRay.GetPoint(dist);
    }

    void OnMouseDragEvent(Vector2 touch)
    {
        Ray touchRay = _camera.ScreenPointToRay(touch);
        float dist;
        plane.Raycast(touchRay, out dist);
        Vector3 v3Pos = touchRay.GetPoint(dist);

        //add back the offset 
        Vector3 v3Final = v3Pos + v3Offset;
        Vector3 offset = v3Final - oldPosition;
        // Example: radius 3 and an offset of (6, 0, 0) place the stick at rest plus (3, 0, 0).
        transform.position = oldPosition + Vector3.ClampMagnitude(offset, radius);
    }

    void OnMouseUpEvent(Vector2 touch)
    {
        transform.position = oldPosition;
    }
}
