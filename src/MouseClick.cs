/*
 * Base for click handlers whose lookClick is called by MouseController.
 */
using UnityEngine;

public class MouseClick : MonoBehaviour {

	public GameObject flyFog;
	
	public virtual void lookClick()
	{
	}
	
}
