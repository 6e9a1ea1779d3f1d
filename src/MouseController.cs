/*
 * Routes input each frame. A press and release without movement becomes a click on MC, and
 * movement past deltaMove drags through MD. A two-finger pinch on Android or the scroll wheel
 * zooms through MZ. Start also caps the frame rate at 40.
 */
using UnityEngine;

/// <summary>
/// Контроллер мыши на карте
/// </summary>
public class MouseController : MonoBehaviour {


	public MouseDrag MD;
	public MouseZoom MZ;
	public MouseClick MC;
	public bool touchDown = false;
	Vector3 touchDownPosition;
	Vector3 upFingerPosition;
	public float deltaMove;
	bool moveStart;
	public bool notMove;
	float androidZoomDist;

	void Start () {
		Application.targetFrameRate = 40;
		// With notMove set, MD and MC are only what was assigned in the inspector, yet Update
		// still calls both.
		if (notMove == false)
		{
			if (MD == null) MD = gameObject.GetComponent<MouseDrag>();
		}
		if (MZ == null) MZ = gameObject.GetComponent<MouseZoom>();
		if (notMove == false)
		{
			if (MC == null) MC = gameObject.GetComponent<MouseClick>();
		}
		moveStart = false;
	}

	void Update () {
		bool androidMode =false;
		if(Application.platform == RuntimePlatform.Android && Input.touchCount > 1)
		{
			androidMode = true;
		}


		if ( touchDown && Input.GetMouseButton(0) && !androidMode)
		{
			// && binds tighter than ||. A drag starts when the pointer is more than deltaMove but
			// less than 100 pixels from the press, then continues every frame. For example, with
			// deltaMove 10 a 30-pixel move starts it. Resetting touchDownPosition makes each later
			// delta per-frame.
			if (Vector3.Distance(Input.mousePosition, touchDownPosition) > deltaMove && Vector3.Distance(Input.mousePosition, touchDownPosition) < 100 || moveStart)
			{
				MD.stopAccelMove();
				MD.startDragIfICan(Input.mousePosition, touchDownPosition);
				touchDownPosition = Input.mousePosition;
				moveStart = true;
			}
		}

		if (Input.GetMouseButtonUp( 0 ) && !androidMode)
		{
			MD.canAccelMove();
			// A release that ends a drag produces no click.
			if (!moveStart)
			{
				MC.lookClick();
			}
			touchDown = false;
			moveStart = false;
			upFingerPosition = Input.mousePosition;
		}

		if (Input.GetMouseButtonDown( 0 ) && !androidMode)
		{
			touchDownPosition = Input.mousePosition;
			touchDown = true;
			moveStart = false;
		}

		if(androidMode)
		{
			Vector2 touchZero = Input.GetTouch(0).position;
			Vector2 touchOne = Input.GetTouch(1).position;
			// Zero means the pinch has just begun, so the first frame only records the baseline
			// distance. The baseline is then kept, so zoom repeats every frame while the fingers
			// stay closer or farther than at the start.
			if (androidZoomDist != 0)
			{
				Debug.Log ("uuunnnnnitttyyy '''''''''''" + Vector2.Distance(touchZero, touchOne) + androidZoomDist);
				if (Vector2.Distance(touchZero, touchOne) < androidZoomDist)
				{
					MZ.Up();
				}
				if (Vector2.Distance(touchZero, touchOne) > androidZoomDist)
				{
					MZ.Down();
				}
			}
			else
			{
				androidZoomDist = Vector2.Distance(touchZero, touchOne);
				Debug.Log ("uuunnnnnitttyyy '''''''''''" + androidZoomDist);
			}
		}
		else
		{
			// Fewer than two touches resets the baseline for the next pinch.
			androidZoomDist = 0;
		}

		if(Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			MZ.Up();
		}

		if(Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			MZ.Down();
		}

	}
	
}
