/*
 * Scales the object by the ratio of screen width to a reference width, kept between 0.5 and 2. For
 * example, 1920 / 960 * 1 gives 2. Setting check applies the scale again.
 */
using UnityEngine;

public class Resize : MonoBehaviour {
	public float defScale;
	public float ScreeDefWeidht;
	private float scale;
	public bool check;
	//=============================
	void Start () {
		scale = Screen.width/ScreeDefWeidht*defScale;
		if(scale>2f){
			scale = 2f;
		}
		if(scale<0.5f){
			scale = 0.5f;
		}
		transform.localScale = new Vector3(scale,scale,1);
	}
	//================================
	void Update () {
		if(check){
			transform.localScale = new Vector3(scale,scale,1);
			check = false;
		}
	}
}
