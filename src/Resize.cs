using UnityEngine;

public class Resize : MonoBehaviour {
	public float defScale;
	public float ScreeDefWeidht;
	private float Widht;
	public bool check;
	//=============================
	void Start () {
		// Scales with screen width against a reference width, clamped to 0.5 to 2. For example,
		// 1080/720*1 = 1.5.
		Widht = Screen.width/ScreeDefWeidht*defScale;
		if(Widht>2f){
			Widht = 2f;
		}
		if(Widht<0.5f){
			Widht = 0.5f;
		}
		transform.localScale = new Vector3(Widht,Widht,1);
	}
	//================================
	void Update () {
		// Reapplies the stored scale once, then resets.
		if(check){
			transform.localScale = new Vector3(Widht,Widht,1);
			check = false;
		}
	}
}
