/*
 * Turns on the UILabel component of the assigned label object when LabelTrue is called.
 */
using UnityEngine;

public class LabelVisible : MonoBehaviour {
	
	public GameObject label;

	public void LabelTrue()
	{
		label.GetComponent<UILabel>().enabled=true;
	}
}
