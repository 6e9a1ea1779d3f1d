/*
 * Models one base. It spawns unit objects as its children and regrows them in proportion to how
 * many sit at home. It sends them in a heap toward another home or a free point, and hands out
 * defenders when attacked; losing its last defender turns it neutral with Id 0. A flower home
 * instead counts up while occupied, changes through seven materials, then sends all occupants back
 * to their last home, with a bonus when team 1 owns it. Team colors are remapped through the
 * static startColor so team 1 shows the player's chosen color.
 */
using UnityEngine;
using System.Collections.Generic;

public class Home : MonoBehaviour {
	
	
	public static int startColor;
	
	public float radius;
	
	public bool iamInAttack;
	public GameObject Attacker;
	
	public  List <GameObject> unit;
	
	public GameObject Fade;
	
	public GameObject FlyToHome;
	
	public int startCount;
		
	public int Id;
	
	public float homeRadius;
	
	public float partUnitInaSecond;
	public float UnitTimer;

	
	public int maxCount;
	public int unitCount;
	
	public bool iAmFlower;
	public List<Material> Flowers;
	public float dtimeForFlower;
	private float flowerTimer;
	private int lastFlowerId;
	private int matIndex;
	
	public List<Material> unitType0;
	public List<Material> unitType1;
	public List<Material> unitType2;
	public List<Material> unitType3;
	public List<Material> unitType4;
	public static int type;
	
	public static int baseType;
	public List<Material> bases;
	
	private float tutorTimer;
	public GameObject flyAway;
	
	void Start () {
		
		makeUnits(startCount);
		if (this.gameObject.name=="Flower")
		{
			GameObject nearest=null;
			float minRadius=100000;
			foreach (GameObject u in GameObject.FindGameObjectsWithTag("home"))
			{
				if (u.GetComponent<Home>().Id==1 && u.GetComponent<Home>().unitCount>0)
				{
					float dist=Vector3.Distance(this.gameObject.transform.position,u.transform.position);
					if (dist<minRadius)
					{
						minRadius=dist;
						nearest=u;
					}
				}
			}
			if (nearest!=null)
			{
				GameObject fly=nearest.GetComponent<Home>().getOneUnit();
				if (fly!=null&&Camera.main.GetComponent<LoadMap>().tutor==false)
				fly.GetComponent<UnitModel>().makeSpeach(4);
			}
			
		}
		else
		{
			this.renderer.material=bases[baseType];
		}
		
		// A tutorial step can fire only once tutorTimer is below zero, so homes wait 2.5 s of
		// occupied tutorial time, while a home with maxCount 18 can fire at once.
		tutorTimer=2.5f;
		if (maxCount==18)
		{
			tutorTimer=-1;
		}
	}
	
	void Update () {
		
		recalculateUnitCount();

		
		if (!iAmFlower)
		{
			// Growth scales with units at home: partUnitInaSecond 0.1 and 5 units add 0.5 per
			// second, so a unit comes after just over 2 s; an empty home never grows, and at
			// maxCount the timer keeps rising without making units.
			UnitTimer+=Time.deltaTime*partUnitInaSecond*unitCount;
			if (UnitTimer>1)
			{
				recalculateUnitCount();
				if (unitCount<maxCount)
				{
					UnitTimer=0;
					makeUnit();
					
					if (unitCount==maxCount)
					{
						GameObject fly=getOneUnit();
						if (fly!=null)
						fly.GetComponent<UnitModel>().makeSpeach(6);
					}
					
				}
			}
		}
		else
		{
			if (unitCount>0)
			{
				flowerTimer+=Time.deltaTime;
				
				// Integer division gives the stage, e.g. dtimeForFlower 3 and 10 s give stage 3;
				// at stage 7 the flower empties back to its first child's lastHome.
				int i=(int)flowerTimer/(int)dtimeForFlower;
				if (i>=7)
				{
					makeHeap(this.transform.GetChild(0).GetComponent<UnitModel>().lastHome.gameObject,this.transform.GetChild(0).GetComponent<UnitModel>().lastHome.gameObject.transform.position,true);
					if (this.Id==1)
					{
						GameObject.FindGameObjectWithTag("user").GetComponent<User>().makeRandomBonus();
					}
				}
				
				if (i!=matIndex && i<7)
				{
					matIndex=i;
					this.renderer.material=Flowers[matIndex];
				}
			}
			
			// A change of owner restarts the flower timer and its first material.
			if (lastFlowerId!=Id)
			{
				flowerTimer=0;
				this.renderer.material=Flowers[0];
			}
			
			lastFlowerId=Id;
		}
		
		checkTutor(0);
		
			
	}
	
		/// <summary>
		/// Advances the shared tutorial step only when it equals n and this home has units; the new
		/// step number is also the speech line one of its units shows.
		/// </summary>
		public void checkTutor(int n)
		{
			if (unitCount>0 && Camera.main.GetComponent<LoadMap>().tutor)
			{
				if (tutorTimer<0 && Camera.main.GetComponent<LoadMap>().tutorProgres==n)
				{
					Camera.main.GetComponent<LoadMap>().tutorProgres++;
		        	getOneUnit().GetComponent<UnitModel>().makeSpeach(Camera.main.GetComponent<LoadMap>().tutorProgres);
				}
				tutorTimer-=Time.deltaTime;
			}
		}
	
	/// <summary>
	/// Returns the first descendant unit of this home's own team, or null, so units of other teams
	/// flying in are skipped.
	/// </summary>
	public GameObject getOneUnit()
	{
		foreach ( Transform u in this.GetComponentsInChildren<Transform>() )
	    {
	    	if (u.gameObject.tag=="unit"&&u.GetComponent<UnitModel>().myId==Id)
	    	{
	    			return u.gameObject;
	    	}
	    }
		return null;
	}
	
	
	public void makeHeap(GameObject aim,Vector3 vAim)
	{
		makeHeap(aim,vAim,false);	
	}
	
	/// <summary>
	/// max is half the direct child count, yet counter counts every unit-tagged descendant of any
	/// team, so only own units among the first max units found are sent. Sent units move under the
	/// target's FlyToHome in the heapfly state, which recalculateUnitCount does not count.
	/// </summary>
	public void makeHeap(GameObject aim,Vector3 vAim, bool all)
	{
		if (aim!=null)
		{
			int max=this.transform.childCount/2;
			if (all) max=this.transform.childCount;
			int counter=0;
			Transform lastSent=null;
			foreach ( Transform u in this.GetComponentsInChildren<Transform>() )
		    {
		    	if (u.gameObject.tag=="unit")
		    	{
		    		if (u.GetComponent<UnitModel>().myId==Id&&counter<max)
		    		{
		    			u.gameObject.GetComponent<UnitModel>().currentHome=aim.GetComponent<Home>();
		    			if (gameObject.name!="Flower")
		    			u.gameObject.GetComponent<UnitModel>().lastHome=this;
	    				u.transform.parent= aim.GetComponent<Home>().FlyToHome.transform;
		    			u.transform.GetComponent<UnitModel>().CurrentState=UnitModel.states.heapfly;
		    			lastSent=u;
		    		}
		    		counter++;
		    	}
		    }
			
			// The fly-away sound plays at the camera only for team 1 with music on; counter above
			// 0 means a unit was seen, not that one was sent.
			if (counter>0 && Id==1 && Data.musicOff==false)
			{
				GameObject sound=(GameObject)Instantiate(flyAway); 
				sound.transform.position=Camera.main.transform.position;
			}
			
			
			if (aim.GetComponent<Home>().Id!=Id)
			{
				aim.GetComponent<Home>().iamInAttack=true;
				aim.GetComponent<Home>().Attacker=this.gameObject;
				 if (lastSent!=null)
				 {
				 	if (aim.GetComponent<Home>().Id!=0)
				 	{
				 		lastSent.GetComponent<UnitModel>().makeSpeach(1);
				 		GameObject defender=aim.GetComponent<Home>().getOneUnit();
						if (defender!=null)
						defender.GetComponent<UnitModel>().makeSpeach(5);
						
				 	}
				 	else if (aim.name=="Flower")
				 	{
				 		lastSent.GetComponent<UnitModel>().makeSpeach(2);				 		
				 	}
				 	else
				 	{
				 		lastSent.GetComponent<UnitModel>().makeSpeach(3);	
				 	}
				 }
			}
			
			
			
			// On a full send, this team's units still arriving in this home's FlyToHome are
			// redirected too, before this home's parent object is destroyed.
			if (all)
			{
				foreach ( Transform u in FlyToHome.GetComponentsInChildren<Transform>() )
			    {
			    	if (u.gameObject.tag=="unit" && u.GetComponent<UnitModel>().myId==Id)
			    	{
			    		
			    			u.gameObject.GetComponent<UnitModel>().currentHome=aim.GetComponent<Home>();
			    			if (gameObject.name!="Flower")
			    			u.gameObject.GetComponent<UnitModel>().lastHome=this;
		    				u.transform.parent= aim.GetComponent<Home>().FlyToHome.transform;
			    			u.transform.GetComponent<UnitModel>().CurrentState=UnitModel.states.heapfly;
					    		
			    	}
			    }
				
			}
			if (all)
			{
				
				Destroy(this.transform.parent.gameObject);
				
			}
		}
		else
		{
			// With no aim home the same half-count rule applies, but units are released toward
			// vAim at their own z.
			int max=this.transform.childCount/2;
			int counter=0;
			foreach ( Transform u in this.GetComponentsInChildren<Transform>() )
		    {
		    	if (u.gameObject.tag=="unit")
		    	{
		    		if (u.GetComponent<UnitModel>().myId==Id&&counter<max)
		    		{
		    			
	    				u.parent= FlyToHome.transform;
		    			u.transform.GetComponent<UnitModel>().goAwayFree(new Vector3(vAim.x,vAim.y,u.transform.position.z));
		    			
		    			
		    			
		    			
		    		}
		    		counter++;
		    	}
		    }
			
		}
		
	}
	
	public void makeUnits(int count)
	{
		for (int i=0;i<count;i++)
		{
			makeUnit();
		}
	}
	
	 public void makeUnit()
	{
		
		GameObject fly=null;
		
		// Prefab and material index follow a color remap: with startColor 0 each team uses Id-1;
		// otherwise team 1 uses startColor and the team whose Id-1 equals startColor uses 0, e.g.
		// startColor 2 gives Id 1 index 2, Id 3 index 0, Id 2 index 1.
		if (startColor==0)
		 {
		 	fly=(GameObject)Instantiate(unit[Id-1]);
		 	SetRightMaterial(fly,Id-1);
		 }
		 else
		 {
		 	if (Id==1)
		 	{
		 		fly=(GameObject)Instantiate(unit[startColor]);
		 	 	SetRightMaterial(fly,startColor);
		 	}
		 	else
		 	{
		 		if (Id-1==startColor)
		 		{
		 			fly=(GameObject)Instantiate(unit[0]);
		 			SetRightMaterial(fly,0);
		 		}
		 		else
		 		{
		 			fly=(GameObject)Instantiate(unit[Id-1]);
		 	 		SetRightMaterial(fly,Id-1);
		 		}
		 	}
		 }
		
			fly.GetComponent<UnitModel>().currentHome=this;
			fly.GetComponent<UnitModel>().myId=this.Id;
			
			// New units spawn at the home's center at z -1 as its children; recounting right away
			// keeps unitCount current for Update's maxCount check.
			fly.transform.position=new Vector3(this.transform.position.x,this.transform.position.y,-1);
			
			fly.transform.parent=this.gameObject.transform;
			recalculateUnitCount();
	}
	
	/// <summary>
	/// type picks the skin set; a type outside 0 to 4 leaves the prefab's material as it is.
	/// </summary>
	void SetRightMaterial(GameObject go, int color)
	{
		switch (type)
		{
		case 0:
			go.GetComponent<UnitModel>().view.renderer.material=unitType0[color];
			break;
		case 1:
			go.GetComponent<UnitModel>().view.renderer.material=unitType1[color];
			break;
		case 2:
			go.GetComponent<UnitModel>().view.renderer.material=unitType2[color];
			break;
		case 3:
			go.GetComponent<UnitModel>().view.renderer.material=unitType3[color];
			break;
		case 4:
			go.GetComponent<UnitModel>().view.renderer.material=unitType4[color];
			break;
		}
	}
	
	
	public Vector3 getPointNearHome()
	{
		
		// Random point in a square of side 2*radius centered on the home, at z 0.
		return new Vector3((Random.value-0.5f)*2*radius+this.transform.position.x,(Random.value-0.5f)*2*radius+this.transform.position.y,0);
	}
	

	/// <summary>
	/// Only units of this home's team that are in the nearHome state count.
	/// </summary>
	public void recalculateUnitCount()
	{
		int count=0;
		foreach ( Transform u in this.gameObject.GetComponentsInChildren<Transform>() )
	    {
	    	if (u.tag=="unit")
	    	{
	    		
	    		if (u.GetComponent<UnitModel>().CurrentState==UnitModel.states.nearHome)
	    		{
	    			if (u.GetComponent<UnitModel>().myId==Id)
	    			{
	    				count++;
	    			}
	    		}
	    	}
	    }
	    unitCount=count;
	}
	
	/// <summary>
	/// Picks the at-home unit nearest the enemy in the xy plane that is not on the enemy's team,
	/// sets it to fight with the enemy as its aim, and returns it, or null if none. unitCount drops
	/// by one at once; if that was the last one the home becomes neutral and its growth timer
	/// resets. iamInAttack is cleared on every call, even when none is found.
	/// </summary>
	public GameObject getUnitForFight(GameObject enemy)
	{
		this.iamInAttack=false;
		int count=0;
		GameObject nearest=null;
		float minRadius=10000;
		foreach ( Transform u in this.gameObject.GetComponentsInChildren<Transform>() )
	    {
	    	if (u.tag=="unit" && u.GetComponent<UnitModel>().CurrentState==UnitModel.states.nearHome && u.GetComponent<UnitModel>().myId!=enemy.GetComponent<UnitModel>().myId)
	    	{
	    		count++;
	    		float dist=Vector2.Distance(new Vector2(u.position.x,u.position.y),new Vector2(enemy.transform.position.x,enemy.transform.position.y));
	    		if (dist<minRadius)
	    		{
	    			nearest=u.gameObject;
	    			minRadius=dist;
	    		}
	    	}
	    }
	    if (count!=0)
	    {
	    	nearest.GetComponent<UnitModel>().lastState=nearest.GetComponent<UnitModel>().CurrentState;
		    nearest.GetComponent<UnitModel>().CurrentState=UnitModel.states.fight;
		    nearest.GetComponent<UnitModel>().myAim=enemy;
		    nearest.GetComponent<UnitModel>().noCollision=true;
		    
		    unitCount=count-1;
		    if (count==1)
		    {
		    	Id=0;
		    	UnitTimer=0;
		    }
		    return nearest;
	    }
	    else
	    {
	    	return null;
	    }
	    
		}
	/// <summary>
	/// Restarts the HomeClicked animation from its start at normal speed; showGoInMe does the same
	/// with GoToHome at double speed.
	/// </summary>
	public void ActiveFade() 
	{
		Fade.SetActive(true);
		Fade.GetComponent<Animation>()["HomeClicked"].speed=1;
		Fade.GetComponent<Animation>()["HomeClicked"].time=0;
		Fade.GetComponent<Animation>().Play("HomeClicked");
		
	}
	public void RemoveFade()
	{
		Fade.SetActive(false);
	}
	
	
	public void showGoInMe() 
	{
		Fade.SetActive(true);
		Fade.GetComponent<Animation>()["GoToHome"].speed=2;
		Fade.GetComponent<Animation>()["GoToHome"].time=0;
		Fade.GetComponent<Animation>().Play("GoToHome");
	}
}
