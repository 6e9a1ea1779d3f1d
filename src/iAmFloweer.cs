using UnityEngine;

public class iAmFloweer : MonoBehaviour {

    public GameObject main;

    /// <summary>
    /// Turns the main object into a home target by retagging it and enabling its collider.
    /// </summary>
    public void makeMeFlower()
    {
        main.tag = "home";
        main.GetComponent<MeshCollider>().enabled = true;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
