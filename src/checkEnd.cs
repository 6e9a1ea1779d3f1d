/*
 * Decides the end of a level: after a 4 second delay it checks the units tagged unit each frame,
 * and once either no unit has myId 1 (loss) or every unit has myId 1 (win) for 0.5 s of game time,
 * it freezes time, slides in the end buttons and banner, disables the controller and, on a win,
 * saves the next level.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

public class checkEnd : MonoBehaviour {

    private float timer;

    public GameObject button1;

    public GameObject button2;

    public GameObject buttonpause;

    public GameObject main;

    public GameObject powersFalse;

    public GameObject Controller;

    public GameObject budEndMusic;
    public GameObject goodEndMusic;
    public float EndFloat;

    void Start() {
        timer = 4.0f;
	    EndFloat = 0.5f;
        
    }

    // Update is called once per frame
    void Update() {

        // No checks during the first 4 s of game time.
        if (timer < 0) {
            checkWin();
        }
        timer -= Time.deltaTime;
    }

    public void checkWin() {

        //проверка на условия поражения
        bool checkLose = true;
        bool checkWin = true;
	    foreach (GameObject unit in GameObject.FindGameObjectsWithTag("unit"))
	    {
		    if (unit.GetComponent<UnitModel>() != null)
		    {
				// A unit with myId 1 rules out checkLose, and a unit with any other id rules out
				// checkWin.
				if (unit.GetComponent<UnitModel>().myId == 1)
				{
					checkLose = false;
				}
				if (unit.GetComponent<UnitModel>().myId != 1)
				{
					checkWin = false;
				}
		    }
	    }
		if (checkLose || checkWin)
		{
			// EndFloat drops only while a condition holds and is not reset when it lapses, so
			// short spells add up.
			EndFloat -= Time.deltaTime;
		}
		if (EndFloat < 0)
        {
	        EndFloat = 1;
			
            if (checkLose || checkWin)
            {
	            Time.timeScale = 0;
                button1.GetComponent<TweenPosition>().enabled = true;
                button2.GetComponent<TweenPosition>().enabled = true;
                main.GetComponent<TweenPosition>().enabled = true;
                buttonpause.SetActive(false);
                powersFalse.SetActive(false);
                // With timeScale 0 timer no longer falls, and this large value keeps checkWin from
                // running again.
                timer = 100000;
                //сотрем все облачка с речью
                foreach (GameObject bubble in GameObject.FindGameObjectsWithTag("speach"))
                {
                    Destroy(bubble);
                }
                //отключим контроллер
                Controller.SetActive(false);
            
            }

            if (checkWin)
            {
				if (Data.language == "russian")
				{
					main.GetComponentInChildren<UISprite>().spriteName = "pobeda01";
				}
				else
				{
					main.GetComponentInChildren<UISprite>().spriteName = "win01";
				}
                main.GetComponentInChildren<UISprite>().gameObject.GetComponent<UIButtonMessage>().enabled = true;
                // The next number is saved, so winning level "4" saves 5.
                Data.save(Convert.ToInt32(LoadMap.LoadLevelName) + 1, true);
                    if (!Data.musicOff)
                    {
                        GameObject endMusic = (GameObject)Instantiate(goodEndMusic);
                        endMusic.transform.position = Camera.main.transform.position;

                        Camera.main.GetComponent<AudioSource>().Stop();
                    }

            }
            // With no units at all both branches run, and the loss banner, set last, is the one
            // shown.
            if (checkLose)
            {
				if (Data.language == "russian")
				{
					main.GetComponentInChildren<UISprite>().spriteName = "porag02";
				}
				else
				{
					main.GetComponentInChildren<UISprite>().spriteName = "lose02";
				}
                if (!Data.musicOff)
                {
                    GameObject endMusic = (GameObject)Instantiate(budEndMusic);
                    endMusic.transform.position = Camera.main.transform.position;

                    Camera.main.GetComponent<AudioSource>().Stop();
                }
            
            }
          
        }
   
	    // Resizes the banner to its sprite after any change.
	    main.GetComponentInChildren<UISprite>().MakePixelPerfect();
    }
}
