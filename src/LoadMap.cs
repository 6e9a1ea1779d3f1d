/*
 * Loads a level from an XML text asset in Resources and builds its homes in the scene. Start picks
 * the level name, defaulting to "1". loadLevel reads the AI look distance, a background number and
 * the homes and kakas entries, turning each entry into a LoadHome record through LoadObject.
 * makeLevel then picks a random background and spawns one prefab per record, giving each home its
 * team Id; every record with a positive team also gets its own AI. In tutor mode three homes are
 * then found by Id and maxCount and kept in static fields.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;

public class LoadMap : MonoBehaviour {
	
	public GameObject HomeKaka;
	public GameObject HomeRabish;
	public List<Material> backs;
	public List<Color> backsColors;
	public float sizeCoef;
	public GameObject AI;
	public GameObject back;
	
	/// <summary>
	/// One parsed map entry: type is 1 for entries under homes (HomeRabish prefab) and 2 for
	/// entries under kakas (HomeKaka prefab).
	/// </summary>
	public struct LoadHome{
		public int type;
		public int team; //комманда
		public Vector2 position; //позиция
		public int count; //кол-во
		public float thinkTime;
		
	};
	public static string LoadLevelName;
	public bool tutor = false;
	public int tutorProgres;
	private float AiRadius;
	private int BackId;
	private List<LoadHome> listHomes;
	private int enemyTeam;
	/// <summary>
	/// Counter that names spawned homes "Home_0", "Home_1" and so on.
	/// </summary>
	private float index;
	public static GameObject bigMyHomeTutor;
	public static GameObject smalMyHomeTutor;
	public static GameObject enemyHomeTutor;
	
	// Use this for initialization
	void Start () {
		if(!Data.musicOff)
			GetComponent<AudioSource>().Play();
		
		// LoadLevelName is static, so it can be set before this scene starts; with no value, level
		// "1" is loaded.
		if(LoadLevelName == null)
			LoadLevelName = "1";
		Debug.Log(LoadLevelName);
		loadLevel(LoadLevelName);	
		
		if(!Data.musicOff)
			gameObject.GetComponent<AudioSource>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void loadLevel(string path)
	{
	    listHomes = new List<LoadHome>();
		// If no asset exists at this path, parsing is skipped and makeLevel runs with an empty
		// list.
		var mapAsset = (TextAsset)Resources.Load(path);
		if(mapAsset != null)
		{
			var reader = new XmlTextReader(new StringReader(mapAsset.text));
			reader.XmlResolver = null;
			if (reader.Read())
			{	
				if (reader.Name == "map")
				{
					// Skips to the dist element, steps onto its text and scales it by sizeCoef to
					// get the AI look distance.
					while(reader.Name != "dist")
					    reader.Read();
					reader.Read();
					AiRadius = reader.ReadContentAsFloat()*sizeCoef;
					while(reader.Name != "place")
					    reader.Read();					
					reader.Read();
					BackId = reader.ReadContentAsInt();
					// These fixed Read steps rely on the file's exact node layout; if the reader
					// does not land on homes, that section is skipped.
					reader.Read();
					reader.Read();
					if(reader.Name == "homes")
					{
						// Each pass skips to a home element, reads its text and steps past it; the
						// loop stops on the closing homes tag.
						do{
							while(reader.Name != "home")
								reader.Read();
							reader.Read();
						string Param = reader.ReadContentAsString();
						listHomes.Add(LoadObject(Param, 1));
							reader.Read();
							reader.Read();
						
						}while(reader.Name != "homes");
						reader.Read();
						reader.Read();
					}
					
					if(reader.Name == "kakas")
					{
						do{
							while(reader.Name != "kaka")
								reader.Read();
							reader.Read();
						string Param = reader.ReadContentAsString();
						listHomes.Add(LoadObject(Param, 2));
							reader.Read();
							reader.Read();
						}while(reader.Name != "kakas");
					}
					
				}
			}
		}
		makeLevel();
		if(this.tutor)
		{
			bigMyHomeTutor = findBigHomeTutor();
			smalMyHomeTutor = findSmallHomeTutor();
			enemyHomeTutor = findEnemyHomeTutor();
			smalMyHomeTutor.SetActive(false);
		}
	}
	private LoadHome LoadObject(string Param, int type)
	{
		LoadHome LH;
		LH = new LoadHome();
		// Entry format is team.x.y.count.thinkTime, e.g. "1.3.5.20.2" gives team 1, position
		// (3,5), count 20, thinkTime 2; dots split the fields, so the numbers cannot hold decimal
		// points.
		string[] Params = Param.Split('.');
		LH.type = type;
		LH.team = int.Parse(Params[0]);
		LH.position = new Vector2(float.Parse(Params[1]), float.Parse(Params[2]));
		LH.count = int.Parse(Params[3]);
		LH.thinkTime = float.Parse(Params[4]);
		
		
		return LH;
	}
	
	public GameObject findBigHomeTutor()
	{
		foreach(GameObject homeObj in GameObject.FindGameObjectsWithTag("home"))
		{
			// Returns the first home with Id 1 and maxCount 30, or null if none match.
			if(homeObj.GetComponent<Home>().Id == 1 && homeObj.GetComponent<Home>().maxCount == 30)
			{
				return homeObj;
			}
		}
		return null;
	}
	public GameObject findSmallHomeTutor()
	{
		foreach(GameObject homeObj in GameObject.FindGameObjectsWithTag("home"))
		{
			// Matches on maxCount 18 alone, whatever the Id.
			if(homeObj.GetComponent<Home>().maxCount == 18)
			{
				return homeObj;
			}
		}
		return null;
	}
	public GameObject findEnemyHomeTutor()
	{
		foreach(GameObject homeObj in GameObject.FindGameObjectsWithTag("home"))
		{
			if(homeObj.GetComponent<Home>().Id == 2 && homeObj.GetComponent<Home>().maxCount == 30)
			{
				return homeObj;
			}
		}
		return null;
	}
	
	public GameObject _user;
	
	public void makeLevel()
	{
		// Enemy Ids start at 2 and rise by one for each positive-team record, so three enemy
		// records get Ids 2, 3 and 4, each with its own AI.
		enemyTeam = 2;
		// The background number read from the file is replaced here by a random index into backs.
		BackId = UnityEngine.Random.Range(0,backs.Count);
		
		UnityEngine.Camera.mainCamera.backgroundColor = backsColors[BackId];
		back.transform.renderer.material = backs[BackId];
		// Backgrounds 8, 9 and any index above 10 are drawn at a larger scale.
		if(BackId > 10 || BackId == 9 || BackId == 8)
			back.transform.localScale = new Vector3(60,60,60);
		
		foreach(LoadHome LH in listHomes)
		{
			Debug.Log(LH.type + " " + LH.team);
			// Only types 1 and 2 make a home; any other type leaves homeRoot null.
			GameObject homeRoot = null;
			if(LH.type == 1)
				homeRoot = (GameObject)Instantiate(HomeRabish);
			if(LH.type == 2)
				homeRoot = (GameObject)Instantiate(HomeKaka);
			GameObject homeObject = homeRoot.GetComponentInChildren<Home>().gameObject;
			if(LH.team > 0)
			{
				homeObject.GetComponent<Home>().Id = enemyTeam;
				GameObject newAI = (GameObject)Instantiate(AI);
				newAI.GetComponent<AI>().AiId = enemyTeam;
				// Think time falls between half and all of thinkTime; thinkTime 2 gives a value
				// from 1 to 2.
				newAI.GetComponent<AI>().aiBrainTime = LH.thinkTime/2 + UnityEngine.Random.Range(0.0f,LH.thinkTime/2);
				newAI.GetComponent<AI>().distanceToLook = AiRadius;
				enemyTeam ++;
			}
			else if(LH.team == 0)
			{
				// Team 0 is the player's home: the camera is centred on it and the user object is
				// flagged and deactivated.
				_user.GetComponent<MouseController>().MZ.notCheckInMap = true;
				_user.GetComponent<MouseController>().notMove = true;
				homeObject.GetComponent<Home>().Id = 1;
				Camera.main.transform.position = new Vector3(LH.position.x * this.sizeCoef, LH.position.y*this.sizeCoef, Camera.main.transform.position.z);
				_user.SetActive(false);
			}
			else
				homeObject.GetComponent<Home>().Id = 0;
			homeObject.GetComponent<Home>().startCount = LH.count;
			homeObject.name = "Home_" + index.ToString();
			index ++;
			// Map coordinates are scaled by sizeCoef, and each home gets a random rotation about
			// Z.
			homeRoot.transform.position = new Vector3(LH.position.x * this.sizeCoef, LH.position.y*this.sizeCoef,0);
			homeRoot.transform.rotation = Quaternion.Euler(0,0,UnityEngine.Random.value*360);
		}
		
		
	}
	
}
