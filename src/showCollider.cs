/*
 * Draws the outline of the attached BoxCollider as four debug lines in the x-y plane around the
 * object's position; ExecuteInEditMode makes OnGUI run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class showCollider : MonoBehaviour {

    public enum typeCollider
    {
        box,

    
    }

    public typeCollider _collider;
    public Color _color;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        switch (_collider)
        {
            case typeCollider.box:

                // Half the collider size gives the corner offsets: size (2, 1) puts corners at x
                // ±1 and y ±0.5.
                float _x = GetComponent<BoxCollider>().size.x / 2;
                float _y = GetComponent<BoxCollider>().size.y / 2;


                Debug.DrawLine(transform.position + new Vector3(_x, +_y), transform.position + new Vector3(_x, -_y),_color ,1000);
                Debug.DrawLine(transform.position + new Vector3(_x, -_y), transform.position + new Vector3(-_x, -_y),_color,1000);
                Debug.DrawLine(transform.position + new Vector3(-_x, -_y), transform.position + new Vector3(-_x, _y),_color,1000);
                Debug.DrawLine(transform.position + new Vector3(-_x, _y), transform.position + new Vector3(_x, _y),_color,1000);
                break;
        }
    }
}
