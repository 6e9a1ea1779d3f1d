using UnityEngine;

public class KeeponLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//нельзя спать на телефоне
		Application.targetFrameRate = 40;
        // Keeps the phone screen from sleeping during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Saved data must load before musicOff is read below.
        Data.load();
        

        // This object survives scene loads, so its audio keeps playing across scenes.
        DontDestroyOnLoad(gameObject);
        if (!Data.musicOff)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
