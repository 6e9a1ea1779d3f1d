/*
 * Steps the camera's orthographic size between the values in sizes, animating each change over
 * timeToZoom seconds. Up and Down pick the next larger or smaller listed size and do nothing while
 * a zoom runs; FromUpToDown always targets sizes[2]. Update moves the size at constant speed and
 * snaps it on arrival. After each step it shifts the camera back inside the back object's bounds
 * unless notCheckInMap is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class MouseZoom : MonoBehaviour {
	
	
	public Camera camera;
	
	public List<float> sizes;
	
	public float timeToZoom;
	
	private bool changeToZoom;
	private float newSize;
	private float speed;
	private GameObject back;
	private Vector2 leftBottomMap;
	private Vector2 rightUpMap;
	private Vector2 halfScreen;
	
	public bool notCheckInMap;
	
	void Start () {
		if (camera==null)
		{
			camera=Camera.main;
		}
		back=GameObject.FindWithTag("back");
		if (back!=null)
		{
			float minusx=(back.transform.localScale.x/2);
			float minusy=(back.transform.localScale.y/2);
			rightUpMap=new Vector2(back.transform.position.x+minusx,back.transform.position.y+minusy);
			leftBottomMap=new Vector2(back.transform.position.x-minusx,back.transform.position.y-minusy);
		}
	}
	
	/// <summary>
	/// Finds the smallest listed size above the current one, e.g. sizes 3, 5, 8 at size 5 give 8;
	/// 1000 marks none found, so sizes of 1000 or more are never chosen.
	/// </summary>
	public void Up()
	{
		if (!changeToZoom)
		{
			float min=1000;
			foreach (float size in sizes)
			{
				if (size>camera.orthographicSize&&size<min)
				{
					min=size;	
				}
			}
			if (min<1000) 
			{
				changeToZoom=true;
				newSize=min;
				speed=(newSize-camera.orthographicSize)/timeToZoom;
			}
		}
	}
	/// <summary>
	/// Largest listed size below the current one; sizes of 0 or less are never chosen.
	/// </summary>
	public void Down()
	{
		if (!changeToZoom)
		{
			float max=0;
			foreach (float size in sizes)
			{
				if (size<camera.orthographicSize&&size>max)
				{
					max=size;	
				}
			}
			if (max>0) 
			{
				newSize=max;
				changeToZoom=true;
				speed=(newSize-camera.orthographicSize)/timeToZoom;
			}
		}
	}
	
	/// <summary>
	/// Unlike Up and Down this starts even during a running zoom, and sizes needs at least three
	/// entries.
	/// </summary>
	public void FromUpToDown()
	{
		
		newSize=sizes[2];
		changeToZoom=true;
		speed=(newSize-camera.orthographicSize)/timeToZoom;
		
	}
	
	void Update () {
		if (changeToZoom)
		{
			camera.orthographicSize+=speed*Time.deltaTime;
			// Zooming in has negative speed, so only the overshoot test can end it; on arrival map
			// checks and the MouseController movement on the user-tagged object are enabled again.
			if (Mathf.Abs(camera.orthographicSize-newSize)<speed/30 || (newSize-camera.orthographicSize)*speed<0)
			{
				camera.orthographicSize=newSize;
				changeToZoom=false;
				notCheckInMap=false;
				GameObject.FindGameObjectWithTag("user").GetComponent<MouseController>().notMove=false;
			}
			halfScreen=new Vector2(camera.orthographicSize*(float)Screen.width/Screen.height,camera.orthographicSize);
			if (!notCheckInMap)
			{
				inMap();
			}
		}
	}
	
	/// <summary>
	/// Unlike MouseDrag.inMap this moves the camera back by the overshoot, e.g. a view right edge
	/// at 12 with the map edge at 10 shifts x by -2; a view wider than the map gets both side
	/// corrections added.
	/// </summary>
	public void inMap()
	{
		
		Vector3 delta=new Vector3(0,0,0);
		if ((camera.transform.position.x+halfScreen.x)>rightUpMap.x)
		{
			delta+=new Vector3((rightUpMap.x-camera.transform.position.x-halfScreen.x),0,0);
		}
		if ((camera.transform.position.x-halfScreen.x)<leftBottomMap.x)
		{
			delta+=new Vector3((leftBottomMap.x)-(camera.transform.position.x-halfScreen.x),0,0);
		}
		if ((camera.transform.position.y+halfScreen.y)>rightUpMap.y)
		{
			delta+=new Vector3(0,rightUpMap.y-(camera.transform.position.y+halfScreen.y),0);
		}
		if ((camera.transform.position.y-halfScreen.y)<leftBottomMap.y)
		{
			delta+=new Vector3(0,leftBottomMap.y-(camera.transform.position.y-halfScreen.y),0);
		}
	
		
		camera.transform.position+=delta;
		
		
	}
}
