/*
 * Pages through the level panels with horizontal drags. Update compares the mouse x position with
 * the previous frame and starts one of two coroutines. Each coroutine slides the current panel's
 * MoveToPosition tiles out, changes currentIndex, and brings in the next panel's tiles named "1"
 * to "8" one after another. iCantMove blocks new drags until the sequence ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelsMove : MonoBehaviour {
	public List<GameObject> panels;
	private int currentIndex;
	private float makeMovetimer;
	public float moveTime;
	public bool iCantMove;
	private Vector3 lastMousePosition;
	public float minX;

	// Use this for initialization
	void Start () {
		currentIndex = 0;
			
	}
	/// <summary>
	/// Steps back one panel: the tiles leave to the right, and then tiles "8" down to "1" enter
	/// 0.05 s apart. The lock lasts about moveTime + 0.9 s. On the first panel it only clears
	/// iCantMove.
	/// </summary>
	IEnumerator nextRight(){
		if (currentIndex - 1 >= 0) {
			foreach (var mtp in panels[currentIndex].GetComponentsInChildren<MoveToPosition>()) {
				mtp.startMovingRightOut ();
			}
			yield return new WaitForSeconds (moveTime);
			currentIndex--;
			int i = 8;
			while(i>0){
				foreach (var mtp in panels[currentIndex].GetComponentsInChildren<MoveToPosition>()) {
					if (mtp.name == i.ToString ()) {
						mtp.startMovingRight ();
					}
				}
				yield return new WaitForSeconds (0.05f);
				i--;
			}
			yield return new WaitForSeconds (0.5f);
			iCantMove = false;
		} else {
			iCantMove = false;
		}
	}
	/// <summary>
	/// Mirror of nextRight: tiles "1" to "8" enter in turn. On the last panel it only clears
	/// iCantMove.
	/// </summary>
	IEnumerator nextLeft(){
		if(currentIndex+1<panels.Count){
			foreach(var mtp in panels[currentIndex].GetComponentsInChildren<MoveToPosition>()){
				mtp.startMovingLeftOut();
			}
			yield return new WaitForSeconds (moveTime);
			currentIndex++;
			int i=1;
			while(i<9){
				foreach(var mtp in panels[currentIndex].GetComponentsInChildren<MoveToPosition>()){
					if(mtp.name == i.ToString()){
						mtp.startMovingLeft();
					}
				}
				yield return new WaitForSeconds (0.05f);
				i++;
			}
			yield return new WaitForSeconds (0.5f);
			iCantMove = false;
		} else {
			iCantMove = false;
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)){
			// A zero vector marks the first held frame after a release; a press exactly at the
			// screen origin is also read as unset.
			if(lastMousePosition !=  new Vector3(0,0,0)){
				// The movement is measured over a single frame, so a slow drag never passes minX.
				// A drag to the left moves to the next panel.
				if(Input.mousePosition.x- lastMousePosition.x < -minX && iCantMove == false){
					iCantMove = true;
					StartCoroutine(nextLeft());
				}
				if(Input.mousePosition.x - lastMousePosition.x > minX && iCantMove == false){
					iCantMove = true;
					StartCoroutine(nextRight());
				}
			}
			lastMousePosition = Input.mousePosition;
		}else{
			lastMousePosition = new Vector3 (0, 0, 0);
		}
	}
}
