/*
 * Moves a rising effect up at upSpeed per second, then removes it once destroyTimer runs out. Just
 * before it is removed, it moves the tutorial forward: it reads the tutorial step from the LoadMap
 * component on the main camera and sends that step to one of the two tutorial homes kept in
 * LoadMap's static fields.
 */
using UnityEngine;

public class DestroyFog : MonoBehaviour {
	public float destroyTimer;
	public float upSpeed;
	private float startTime;
	//=======================================
	void Start () {
		startTime = destroyTimer;
	}
	void Update () {
		
		destroyTimer-=Time.deltaTime;
		if(destroyTimer<0){
			checkTutor();
			// Destroy takes effect at the end of the frame, so the position change below still
			// runs this frame.
			Destroy(this.gameObject);
		}
		transform.position+=new Vector3(0,upSpeed,0)*Time.deltaTime;
		
	}
	
	public void checkTutor()
	{
		// Outside tutorial mode nothing happens, and the static tutorial homes are never touched.
		if(Camera.main.GetComponent<LoadMap>().tutor)
		{
			GameObject bigHome= LoadMap.bigMyHomeTutor;
			GameObject smallHome= LoadMap.smalMyHomeTutor;
			
			// Each test reads tutorProgres again; steps 0, 2, 4, 7 and any above 21 match no
			// branch and do nothing.
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==1)
			{
				bigHome.GetComponent<Home>().checkTutor(1);
			}
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==3)
			{
				bigHome.GetComponent<Home>().checkTutor(3);
			}
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==6)
			{
				bigHome.GetComponent<Home>().checkTutor(6);
			}
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==5)
			{
				bigHome.GetComponent<Home>().checkTutor(5);
				// Step 5 also shows the small tutorial home, which steps 9 and 10 address
				// directly.
				smallHome.SetActive(true);

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==21)
			{
				bigHome.GetComponent<Home>().checkTutor(21);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==20)
			{
				bigHome.GetComponent<Home>().checkTutor(20);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==19)
			{
				bigHome.GetComponent<Home>().checkTutor(19);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==18)
			{
				bigHome.GetComponent<Home>().checkTutor(18);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==17)
			{
				bigHome.GetComponent<Home>().checkTutor(17);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==16)
			{
				bigHome.GetComponent<Home>().checkTutor(16);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==15)
			{
				bigHome.GetComponent<Home>().checkTutor(15);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==14)
			{
				bigHome.GetComponent<Home>().checkTutor(14);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==13)
			{
				bigHome.GetComponent<Home>().checkTutor(13);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==12)
			{
				bigHome.GetComponent<Home>().checkTutor(12);
				

			}	
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==11)
			{
				// Step 11 first builds the object found by the "tutorObjectFlower" tag, then tells
				// the big home.
				GameObject.FindGameObjectWithTag("tutorObjectFlower").GetComponent<makeObjectTutor>().makeObject();
				bigHome.GetComponent<Home>().checkTutor(11);
			}
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==10)
			{
				smallHome.GetComponent<Home>().checkTutor(10);
			}
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==9)
			{
				smallHome.GetComponent<Home>().checkTutor(9);
			}
			if(Camera.main.GetComponent<LoadMap>().tutorProgres==8)
			{
				bigHome.GetComponent<Home>().checkTutor(8);
			}
		}
	}
}
