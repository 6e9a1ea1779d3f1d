/*
 * Slides a UI element between stored local positions. It moves at a constant speed so that the
 * whole distance takes time seconds, and snaps to the target when the timer runs out. Because of
 * ExecuteInEditMode, the write flags also work in the editor: setting one of them records the
 * current local position into To, FromRight or FromLeft.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MoveToPosition : MonoBehaviour {
	public Vector3 FromRight;
	public Vector3 FromLeft;
	public Vector3 To;
	private Vector3 currentFrom;
	private Vector3 currentTo;
	private bool iAmMoving;
	public float time;
	private float timer;
	private Vector3 direction;
	private float speed;
	public bool writeTo;
	public bool writeFromR;
	public bool writeFromL;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(iAmMoving){
			if(timer>0){
				float dist = Vector3.Distance(currentTo,transform.localPosition);
				// Near the end, the step shrinks to dist*deltaTime, so the element creeps toward
				// the target and the timer branch finishes the move.
				if(dist > speed*Time.deltaTime){
					transform.localPosition+=speed*Time.deltaTime*direction;
				}else{
					transform.localPosition+=dist*Time.deltaTime*direction;
				}
				timer-=Time.deltaTime;
			}else{
				// The snap also corrects any overshoot or shortfall left by frame timing.
				transform.localPosition = currentTo;
				iAmMoving = false;
			}
		}
		if(writeTo){
			writeTo=false;
			To = transform.localPosition;
		}
		if(writeFromR){
			writeFromR = false;
			FromRight = transform.localPosition;
		}
		if (writeFromL) {
			writeFromL = false;
			FromLeft = transform.localPosition;
		}
	}
	/// <summary>
	/// Enters from FromRight toward To and jumps to the start position first. Example: a distance
	/// of 400 with time 0.5 gives a speed of 800 per second.
	/// </summary>
	public void startMovingLeft(){
		currentFrom = FromRight;
		currentTo = To;
		iAmMoving = true;
		transform.localPosition = currentFrom;
		speed = Vector3.Distance (currentTo, currentFrom) / time;
		direction = (currentTo - currentFrom).normalized;
		timer = time;
	}
	/// <summary>
	/// Exit moves do not jump first; speed and direction assume the element starts at To.
	/// </summary>
	public void startMovingLeftOut(){
		currentFrom = To;
		currentTo = FromLeft;
		iAmMoving = true;
		speed = Vector3.Distance (currentTo, currentFrom) / time;
		direction = (currentTo - currentFrom).normalized;
		timer = time;
	}
	public void startMovingRight(){
		currentFrom = FromLeft;
		currentTo = To;
		iAmMoving = true;
		transform.localPosition = currentFrom;
		speed = Vector3.Distance (currentTo, currentFrom) / time;
		direction = (currentTo - currentFrom).normalized;
		timer = time;
	}
	public void startMovingRightOut(){
		currentFrom = To;
		currentTo = FromRight;
		iAmMoving = true;
		speed = Vector3.Distance (currentTo, currentFrom) / time;
		direction = (currentTo - currentFrom).normalized;
		timer = time;
	}
}
