/*
 * Turns clicks into two-step send orders. The first click on a home with Id 1, or on any home in
 * checkMode, selects and highlights it. The second click, on another home or on open ground,
 * spawns a flyFog effect from the selected home toward that target and calls makeHeap. Clicks that
 * hit any collider seen by guiCamera skip all of this. While fingerTime is positive, clicked enemy
 * units that are not fighting are killed. checkTutor advances LoadMap tutorial steps when its
 * conditions match.
 */
using UnityEngine;

public class MouseClickInGame : MouseClick {

	/// <summary>
	/// the first object.
	/// Первый обьект в иытором мы выполняем действие
	/// </summary>
	private GameObject firstObject;
	/// <summary>
	/// The second object.
	/// второй обьект в котором выполняется действие и первого обьекта
	/// </summary>
	private GameObject secondObject;
	/// <summary>
	/// The second hit.
	/// Второй щелчок в центрах мира
	/// </summary>
	private Vector3 secondHit;
	/// <summary>
	/// Scales homeRadius into the click tolerance. For example, radius 2 and coef 1.5 accept clicks
	/// within 3 units, measured in x and y only.
	/// </summary>
	public float clickCoef;
	public Camera camera;
	public bool checkMode;
	public Camera guiCamera;
	public float fingerTime;


	void Update () {
		if(fingerTime > 0)
		{
			fingerTime -= Time.deltaTime;
		}
		// Outside checkMode, if the selected home stops having Id 1, it loses its highlight and the
		// selection.
		if (!checkMode && firstObject != null && firstObject.GetComponent<Home>().Id != 1)
		{
			firstObject.GetComponent<Home>().RemoveFade();
			firstObject = null;
		}
	}

	public override void lookClick()
	{
		Ray guiRay = guiCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] guiHits = Physics.RaycastAll(guiRay);
		if(guiHits.Length <=0)
		{
			// A z of -1000 is a marker meaning no ground destination was chosen during this click.
			// It is tested further down.
			secondHit = new Vector3(0, 0, -1000);
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray);
			// If no collider tagged back is hit, clickPoint stays at the origin, so a home near
			// the origin can still be picked.
			Vector3 clickPoint = new Vector3(0,0,0);
			foreach (RaycastHit hit in hits) {
				if (hit.transform.tag == "back")
				{
					clickPoint = hit.point;
				}
				if ( fingerTime > 0 && hit.transform.tag == "unit" && hit.transform.GetComponent<UnitModel>().myId != 1 && hit.transform.GetComponent<UnitModel>().CurrentState != UnitModel.states.fight )
				{
					hit.transform.GetComponent<UnitModel>().myDeath();
				}
			}

			GameObject target = null;
			
			// When several homes are in range, the last one found wins.
			foreach (GameObject homeObj in GameObject.FindGameObjectsWithTag("home"))
			{
				if(homeObj != null)
				{
					if(Vector2.Distance(new Vector2(clickPoint.x, clickPoint.y), new Vector2(homeObj.transform.position.x, homeObj.transform.position.y)) < homeObj.GetComponent<Home>().homeRadius*clickCoef)
					{
						target = homeObj;
						
					}
				}
			}
			
			if(target != null)
			{
				// With a source already selected, any home in range becomes the destination,
				// including the source itself.
				if(firstObject != null)
				{
					secondObject = target;
					target.GetComponent<Home>().showGoInMe();
					firstObject.GetComponent<Home>().RemoveFade();				
					
				}
				
				if(firstObject == null)
				{
					// Homes named Flower can never become a source. In checkMode the second test
					// also allows homes whose Id is not 1.
					if( target.GetComponent<Home>().Id == 1 && target.name != "Flower")
					{
						
						target.GetComponent<Home>().ActiveFade();
						firstObject = target;
					}
					if(checkMode && target.name != "Flower")
					{
						target.GetComponent<Home>().ActiveFade();
						firstObject = target;
					}
				}
			}
			else if (firstObject != null)
			{
				// A click on empty ground while a source is selected makes that ground point the
				// destination.
				secondHit = clickPoint;
				firstObject.GetComponent<Home>().RemoveFade();				
			}
			
			if(firstObject != null && secondObject != null)
			{
				// Clicking the selected home a second time only clears the selection and sends
				// nothing.
				if(firstObject != secondObject)
				{
					checkTutor(firstObject, 2);
					GameObject fog = (GameObject)Instantiate(flyFog);
					fog.transform.position = firstObject.transform.position;
					fog.transform.parent = firstObject.transform.parent;
					fog.GetComponent<showGo>().startmove(secondObject.transform.position);
					firstObject.GetComponent<Home>().makeHeap(secondObject, secondObject.transform.position);
				}
				firstObject = null;
				secondObject = null;
			}
			else if (firstObject != null && secondHit != new Vector3(0,0,-1000))
			{
				checkTutor(firstObject, 1);
				GameObject fog = (GameObject)Instantiate(flyFog);
				fog.transform.position = firstObject.transform.position;
				fog.transform.parent = firstObject.transform.parent;
				fog.GetComponent<showGo>().startmove(secondHit);
				firstObject.GetComponent<Home>().makeHeap(null, secondHit);
				firstObject = null;
			}
		}
		// Runs on every click with tp 0, even when GUI colliders were hit, so only the first
		// tutorial test can fire here.
		checkTutor(firstObject, 0);
	}


	/// <summary>
	/// tp is 0 for a plain click, 1 for a send to ground and 2 for a send to a home, going by the
	/// calls above.
	/// </summary>
	public void checkTutor(GameObject clObj, int tp)
	{
		if(Camera.main.GetComponent<LoadMap>().tutor && clObj != null && clObj.tag == "home")
		{
			if(clObj.GetComponent<Home>().Id == 1 && clObj.GetComponent<Home>().maxCount == 30 && Camera.main.GetComponent<LoadMap>().tutorProgres == 2)
			{
				clObj.GetComponent<Home>().checkTutor(2);
			}
			
			if(tp == 1 && Camera.main.GetComponent<LoadMap>().tutorProgres == 4)
			{
				Destroy(GameObject.FindWithTag("speach"));
				LoadMap.bigMyHomeTutor.GetComponent<Home>().checkTutor(Camera.main.GetComponent<LoadMap>().tutorProgres);
			}
			
			// tp 2 is only passed when secondObject is set.
			if(tp == 2 && secondObject.GetComponent<Home>().maxCount == 18 && Camera.main.GetComponent<LoadMap>().tutorProgres <9)
			{
				Destroy(GameObject.FindWithTag("speach"));
				LoadMap.bigMyHomeTutor.GetComponent<Home>().checkTutor(Camera.main.GetComponent<LoadMap>().tutorProgres);
			}
		}
	}
}
