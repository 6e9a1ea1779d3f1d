/*
 * Pans the main camera over the map object tagged back. startDragIfICan moves the camera by the
 * drag between two screen points. inMap then zeroes any axis that would push the view past the map
 * edges. After canAccelMove, Update keeps moving by the last delta, scaled by stopAcel each frame,
 * until stopAccelMove. The map bounds come from the back object's position and scale in Start.
 */
using UnityEngine;

public class MouseDrag : MonoBehaviour {
	private GameObject back;
	private GameObject camera;
	
	public  float moveSpeed;
	public float maxVectorLength;
	
	public float stopAcel;
	
	private Vector2 leftBottomMap;
	private Vector2 rightUpMap;
	private Vector2 halfScreen;
	
	private Vector3 delta;
	private bool canAccel;
	
	/// <summary>
	/// On screens narrower than 1024 px the pan speed is scaled up, at most doubled; e.g. 800 px
	/// gives 1.28 times.
	/// </summary>
	void Start () {
		if (Screen.width<1024)
		{
			moveSpeed=Mathf.Min(2,1024f/Screen.width)*moveSpeed;
		}
		back=GameObject.FindWithTag("back");
		camera=Camera.main.gameObject;
		
		if (back!=null)
		{
			float minusx=(back.transform.localScale.x/2);
			float minusy=(back.transform.localScale.y/2);
			rightUpMap=new Vector2(back.transform.position.x+minusx,back.transform.position.y+minusy);
			leftBottomMap=new Vector2(back.transform.position.x-minusx,back.transform.position.y-minusy);
		}
		
		
	}
	
	
	public void startDragIfICan(Vector3 to, Vector3 from)
	{
		// Both screen points are raycast onto the back plane; if both hit, the world offset
		// between the hits becomes delta directly.
		Ray ray = camera.camera.ScreenPointToRay(to);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		Vector3 point=new Vector3(0,0,0);
		foreach (RaycastHit p in hits) 
		{
			if (p.transform.tag=="back")
			{
				point=p.point;
				
			}
		}
		ray = camera.camera.ScreenPointToRay(from);
		hits = Physics.RaycastAll(ray);
		Vector3 pointEnd=new Vector3(0,0,0);
		foreach (RaycastHit p in hits) 
		{
			if (p.transform.tag=="back")
			{
				pointEnd=p.point;
				
			}
		}
		
		
		// A hit exactly at the world origin counts here as a miss.
		if (point!=new Vector3(0,0,0)&&pointEnd!=new Vector3(0,0,0))
		{
			halfScreen=new Vector2((camera.GetComponent<Camera>().orthographicSize)*(float)Screen.width/Screen.height,(camera.GetComponent<Camera>().orthographicSize));
			delta=pointEnd-point;
		}
		else
		{
			halfScreen=new Vector2((camera.GetComponent<Camera>().orthographicSize)*(float)Screen.width/Screen.height,(camera.GetComponent<Camera>().orthographicSize));
			// Without both hits the raw screen offset is clamped to maxVectorLength, e.g.
			// (300,400,0) with max 100 becomes (60,80,0), then scaled by frame time and moveSpeed.
			Vector3 rawdelta=from-to;
			
			if (Mathf.Sqrt(rawdelta.x*rawdelta.x+rawdelta.y*rawdelta.y)>maxVectorLength)
			{
				rawdelta=rawdelta.normalized*maxVectorLength;
			}
			
			delta=rawdelta*Time.deltaTime*moveSpeed;
			
		}
		
		
		
		
		if (inMap(delta))
		{
			camera.transform.position+=delta;
		}
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Zeroes each axis of the field delta that would move a view edge, taken from halfScreen, past
	/// a map edge; it always returns true. halfScreen is set only by startDragIfICan, so that must
	/// run before Update's inertia uses it.
	/// </summary>
	public bool inMap(Vector3 _delta)
	{
		
		if ((camera.transform.position.x+halfScreen.x+_delta.x)>rightUpMap.x)
		{
			delta=new Vector3(0,delta.y,delta.z);
		}
		if ((camera.transform.position.x-halfScreen.x+_delta.x)<leftBottomMap.x)
		{
			delta=new Vector3(0,delta.y,delta.z);
		}
		if ((camera.transform.position.y+halfScreen.y+_delta.y)>rightUpMap.y)
		{
			delta=new Vector3(delta.x,0,delta.z);
		}
		if ((camera.transform.position.y-halfScreen.y+_delta.y)<leftBottomMap.y)
		{
			delta=new Vector3(delta.x,0,delta.z);
		}
		
		
		return true;
	}
	public void  canAccelMove()
	{
		canAccel=true;
	}
	public void stopAccelMove()
	{
		canAccel=false;
	}
	
	void Update () {
		if (canAccel)
		{
			// stopAcel multiplies delta every frame, so values below 1 make the glide slow down;
			// the remaining delta is scaled by frame time when applied.
			delta=delta*stopAcel;
			if (inMap(delta))
			{
				
				camera.transform.position+=delta*Time.deltaTime;
			}
		}
	}
}
