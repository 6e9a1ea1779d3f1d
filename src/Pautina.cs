/*
 * Holds units for a timed span and then lets them go. timerOut counts down each frame; once it
 * drops below outSpeed, makeBack runs a single time, clearing the collider, restoring each unit's
 * speed and playing the scale tween backwards; at zero the object is destroyed. In between, the
 * box collider pulses, shrinking and then growing for timeScaleCollider seconds per phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pautina : MonoBehaviour {
	
	public float timerOut;
	public float outSpeed;
	private bool meOut;
	private float timeStart;
	public float maxColider;
	public float minCollider;
	public float timeScaleCollider;
	private float timerScaleCollider;
	private float speedCollider;
	private bool growing;
	
	public List<GameObject> units;
	
	// Use this for initialization
	void Start () {
		timeStart = timerOut;
		// Rate that covers the gap from max to min in one phase, e.g. max 4, min 2, time 1 gives 2
		// per second.
		speedCollider = (maxColider - minCollider) / timeScaleCollider;
		timerScaleCollider = timeScaleCollider;
	}
	
	// Update is called once per frame
	void Update () {
		timerOut -= Time.deltaTime;
		
		if(timerOut < outSpeed && !meOut)
		{
			makeBack();
			meOut = true;
		}
		if(timerOut < 0)
		{
			Destroy(this.gameObject);
		}
		// Pulsing runs only after the first outSpeed seconds and stops once the release window
		// begins.
		if(timeStart - timerOut > outSpeed && timerOut > outSpeed)
		{
			if(!growing)
				GetComponent<BoxCollider>().size -= new Vector3(speedCollider, speedCollider, 0)*Time.deltaTime;
			else
				GetComponent<BoxCollider>().size += new Vector3(speedCollider, speedCollider, 0)*Time.deltaTime;
			timerScaleCollider -= Time.deltaTime;
			if(timerScaleCollider < 0)
			{
				growing = !growing;
				timerScaleCollider = timeScaleCollider;
			}
		}
		
	}
	
	public void makeBack()
	{
		// The collider drops to zero size before the units are released.
		GetComponent<BoxCollider>().size = new Vector3(0,0,0);
		foreach(GameObject unit in units)
		{
			// A fly that died in the web is gone; the others still go free.
			if(unit == null)
				continue;
			unit.GetComponent<UnitModel>().inPaut = false;
			unit.GetComponent<UnitModel>().speed = unit.GetComponent<UnitModel>().normalSpeed;
		}
		gameObject.GetComponent<TweenScale>().enabled = true;
		gameObject.GetComponent<TweenScale>().Play(false);
	}
}
