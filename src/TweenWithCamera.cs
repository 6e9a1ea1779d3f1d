/*
 * Keeps this object scaled with the camera zoom and placed beside its aim with a fixed offset.
 */
using UnityEngine;

public class TweenWithCamera : MonoBehaviour {
	
	public float normalCameraSize;
	public Vector3 myNormalSize;
	public float waitTime;
	public GameObject aim;
	private float lastSz;
	private float dist;
	
	// Use this for initialization
	void Start () {
		// Random depth offset between -2 and -5, fixed for the object's life.
		dist = -2 + Random.value * -3;
		lastSz = UnityEngine.Camera.mainCamera.orthographicSize / normalCameraSize;
		this.transform.localScale = myNormalSize * lastSz;
	}
	
	// Update is called once per frame
	void Update () {
		float sz = UnityEngine.Camera.mainCamera.orthographicSize / normalCameraSize;
		if(lastSz != sz)
			this.transform.localScale = myNormalSize * sz;
		lastSz = sz;
		waitTime -= Time.deltaTime;
		// Offset is 20% of the current scale, so it grows as the camera zooms out.
		this.transform.position = aim.transform.position + new Vector3(this.transform.localScale.x*0.2f, this.transform.localScale.y*0.2f, dist);
	}
}
