/*
 * Moves an object in a straight line to a point over time seconds at z 5 while shrinking its scale
 * linearly toward zero, then destroys it.
 */
using UnityEngine;


public class showGo : MonoBehaviour {
	
	
	public float time;
	
	private Vector3 direction;
	private float speed;
	private bool start;
	
	private Vector3 zoomSpeed;
	
	void Start () {
	
	}
	
	/// <summary>
	/// Speed and shrink rate are fixed from the start distance and scale, so distance 10 with time
	/// 0.5 moves 20 units per second.
	/// </summary>
	public void startmove(Vector3 way)
	{
		direction=Vector3.Normalize(way-this.transform.position);
		speed=Vector3.Distance(way,this.transform.position)/time;
		zoomSpeed=this.transform.localScale/(time);
		
		start=true;
	}
	
	void Update () {
		if (start)
		{
			this.transform.position+=direction*speed*Time.deltaTime;
			this.transform.position=new Vector3(this.transform.position.x,this.transform.position.y,5);
			this.transform.localScale-=zoomSpeed*Time.deltaTime;
			time-=Time.deltaTime;
			if (time<0)
			{
				Destroy(this.gameObject);
			}
			
		}
	}
}
