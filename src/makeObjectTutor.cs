using UnityEngine;

public class makeObjectTutor : MonoBehaviour {

    public GameObject inst;
	// Use this for initialization
	void Start () {
	
	}
	
    /// <summary>
    /// Spawns a copy of inst at this object's position. The copy is not parented.
    /// </summary>
    public void makeObject()
    {
        GameObject copy = (GameObject)Instantiate(inst);
        copy.transform.position = this.transform.position;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
