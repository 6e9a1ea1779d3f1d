/*
 * Spawns a flower prefab every FlowerTimer seconds near the average position of all homes. The
 * script turns itself off in tutor mode, or when noFlower is set and the prefab is named Flower.
 * Each round tries up to 100 random points and spawns at the first one that is far enough from
 * every home, inside the map and at a time when no object with tagCheck exists.
 */
using UnityEngine;

public class RandomFlower : MonoBehaviour {
	
	public float FlowerTimer;
	public float timer;
	public GameObject flower;
	public string tagCheck;
	public static bool noFlower;
	// Use this for initialization
	void Start () {
		if(noFlower && this.flower.name == "Flower")
			this.enabled = false;
		if(Camera.main.GetComponent<LoadMap>().tutor)
			this.enabled = false;
		timer = FlowerTimer;
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if(timer < 0)
		{
			timer = FlowerTimer;
			Vector3 center = new Vector3(0,0,0);
			int count = 0;
			foreach(GameObject homeObj in GameObject.FindGameObjectsWithTag("home")) {
				if(homeObj != null)				
				{
					count ++;
					center += homeObj.transform.position;
				}
			}
			center /= count;
			
			for(int randomTry = 0; randomTry < 100; randomTry ++)
			{
				bool freeSpot = true;
				// Integer Range gives whole offsets from -15 to 14 around the centre.
				Vector3 randomPos = new Vector3(center.x + Random.Range(-15,15), center.y + Random.Range(-15,15), 0);
				foreach(GameObject homeObj in GameObject.FindGameObjectsWithTag("home")) {
					// Points closer than 4 units to any home, or beyond 30 on either axis, are
					// rejected.
					if(homeObj != null && Vector3.Distance(randomPos, homeObj.transform.position) < 4)
					{
						freeSpot = false;	
					}
				}
				if(Mathf.Abs(randomPos.x) > 30 || Mathf.Abs(randomPos.y) > 30)
					freeSpot = false;
				if(freeSpot && GameObject.FindGameObjectWithTag(tagCheck) == null)
				{
					GameObject spawned = (GameObject)Instantiate(flower);
					spawned.transform.position = randomPos;
					break;
				}
			}
		}
	}
}
