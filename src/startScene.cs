using UnityEngine;



public class startScene : MonoBehaviour {
	/// <summary>
	/// Static copy of the inspector flag so callAdd can read it.
	/// </summary>
	public static bool noAdd;
	public bool _noAdd; 
	// Use this for initialization
	void Start () {
		noAdd = _noAdd;
		if(!noAdd){
			HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS);
		}
		// Keeps the screen awake during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
			Reports.sendReport("Start");
		CheckSettings.load();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Escape is the Android back key, which quits the app.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
