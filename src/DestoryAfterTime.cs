using UnityEngine;

public class DestoryAfterTime : MonoBehaviour {

    public float timer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // The countdown is in scaled seconds, so it halts while Time.timeScale is 0.
	    timer -= Time.deltaTime;
        //удаление объекта через время
        if (timer < 0)
        {
            Destroy(gameObject);
        }
	}
}
