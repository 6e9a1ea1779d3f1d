/*
 * Draws a team strength bar. After a 0.6 s delay it creates one plane for the player and one for
 * each object tagged ai. From then on, every 0.2 s it recounts each team's strength and rescales
 * the planes. If the static notWork is set before Start, waitTime stays negative and neither timer
 * ever starts. getStartBars must run before getPowers, because it sizes powers and sets
 * countTeams.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpBar : MonoBehaviour {
	
	public  List <GameObject> planes;
	public int [] powers;
	
	public  List <GameObject> ais;
	
	public  List <Material> colors;
	public int countTeams;
	
	public GameObject plane;
	
	public static bool notWork;
	
	public float waitTime;
	private float checkTimer;
	
	void Start () {
		if (notWork==false)
		{
			waitTime=0.6f;
			ais=new List<GameObject>();
			planes=new List<GameObject>();
		}
		else
		{
			waitTime=-1;
		}
	}
	
	void Update () {
		if (waitTime>0)
		{
			waitTime-=Time.deltaTime;
			if (waitTime<0)
			{
				getStartBars();
				getPowers();
				refreshBar();
				
				checkTimer=0.2f;
			}
		}
		
		if (checkTimer>0)
		{
			checkTimer-=Time.deltaTime;
			if (checkTimer<0)
			{
				getPowers();
				refreshBar();
				
				checkTimer=0.2f;
			}
		}
		
	}
	
	public void getPowers()
	{
		// Team ids run from 1 to countTeams; each unit of a team scores 1 and each home it owns
		// scores 15, stored at index id-1.
		for (int i=1;i<=countTeams;i++)
		{
			int num=0;
			foreach ( GameObject u in GameObject.FindGameObjectsWithTag("unit"))
			{
				if (u.GetComponent<UnitModel>()!=null&&u.GetComponent<UnitModel>().myId==i)
				{
					num++;
				}
			}
			foreach ( GameObject u in GameObject.FindGameObjectsWithTag("home"))
			{
				if (u!=null&&u.GetComponent<Home>().Id==i)
				{
					num+=15;
				}
			}
			powers[i-1]=num;
		}
		
	}
	
	
	public void getStartBars()
	{
		int i=1;
		
		GameObject playerBar=(GameObject)Instantiate(plane); 
		playerBar.renderer.material=colors[Home.startColor];
		playerBar.transform.parent=this.transform;
		
		planes.Add(playerBar);
	
		
		foreach ( GameObject u in GameObject.FindGameObjectsWithTag("ai"))
		{
			GameObject bar=(GameObject)Instantiate(plane); 
			bar.transform.parent=this.transform;
			
			// When the player chose a color other than 0, the ai whose AiId equals startColor+1
			// takes color 0, swapping with the player who took colors[startColor].
			if (Home.startColor==0)
			{
				bar.renderer.material=colors[i];
			}
			else
			{
				if (u.GetComponent<AI>().AiId==(Home.startColor+1))
				{
					bar.renderer.material=colors[0];
				}
				else
				{
					bar.renderer.material=colors[i];
				}
			}
			
			planes.Add(bar);
			
			i++;
			ais.Add(u);
		}
		powers=new int[i];
		countTeams=i;
	}
	public void refreshBar()
	{
		float[] ds=new float[countTeams];
		
		float full=0;
		for (int i=0;i<powers.Length;i++)
		{
			full+=powers[i];
		}
		for (int i=0;i<powers.Length;i++)
		{
			ds[i]=powers[i]/full*Mathf.Min(1860,Screen.width);
		}
		
		float s=0;
		// Widths are cumulative, and each plane sits at a larger local z, so the last plane spans
		// the whole bar; e.g. powers 30 and 10 with a 1860-wide screen give widths 1395 and 1860,
		// then scale x 2790 and 3720.
		for (int i=0;i<powers.Length;i++)
		{
			s+=ds[i];
			planes[i].transform.localScale=new Vector3(s*2,18,0);
			planes[i].transform.localPosition=new Vector3(0,0,i);
		}
	}
}
