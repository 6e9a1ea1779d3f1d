/*
 * Handles in-game and menu buttons: most report an event through Reports and load a scene, while
 * Pause toggles a static pause flag, freezes or resumes Time.timeScale and slides the pause
 * panel's Menu in or out. Because pause and timeScale outlive a scene load, the paths that leave
 * or restart a running level reset them to unpaused.
 */
using System;
using UnityEngine;

public class GuiInMap : MonoBehaviour {

    /// <summary>
    /// When set, Escape toggles the pause from this instance.
    /// </summary>
    public bool iAmPause;

    public GameObject pauseButton;

    /// <summary>
    /// Static, so it is shared by every instance and stays set across scene loads until reset here.
    /// </summary>
    public static bool pause;
    public GameObject pausePanel;

	// Use this for initialization
	void Start () {

        
	    
	}

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true only on the frame Escape goes down, so each press flips the pause once.
        if (iAmPause && Input.GetKeyDown(KeyCode.Escape))
        {
            Pause();
        }
    }

    public void LoadSettings()
    {
        Reports.sendReport("LoadSettings");
        Application.LoadLevel("settings");
    }

	public void LoadLevelsScene()
	{
        Reports.sendReport("LoadLevelsScene");
        Application.LoadLevel("levelScene");
	}
    public void LoadShop()
    {
        Reports.sendReport("LoadShop");
        Application.LoadLevel("shop");
    }

    public void Tutor()
    {
        Reports.sendReport("TutorStart");
        Application.LoadLevel("Tutor");
        pause = false;
        Time.timeScale = 1;

    }

	public void LoadStartScene()
	{
        Reports.sendReport("StartScene");
        Destroy(GameObject.FindWithTag("music"));
        Application.LoadLevel("mapStart");
	}

	public void LoadStartSceneAndSaveSettings()
	{
		CheckSettings.saveSettings ();
		Reports.sendReport("SaveSettings");
		Destroy(GameObject.FindWithTag("music"));
		Application.LoadLevel("mapStart");
	}

	public void loadLevels()
	{
        Reports.sendReport("LoadLevelsScene");
        Application.LoadLevel("levelScene");
	}
	public void loadGame()
	{
        Reports.sendReport("LoadGameScene");

        // Level "1" goes to the tutorial scene instead of the game scene.
        if (LoadMap.LoadLevelName != "1")
        {
            Application.LoadLevel("game");
        }
        else
        {
            Tutor();
        }
	}
	public void Pause()
    {
        pause = !pause;
        //кадлый раз при нажатии на паузу - убиваем все облака с речью
        foreach (var cloud in GameObject.FindGameObjectsWithTag("speach"))
        {
            Destroy(cloud);
        }
        if (pause)
        {
            Reports.sendReport("PauseOff");
            // The panel is snapped to startPosition and its Menu timer restarted, so Menu slides
            // it toward endPosition over Menu.time; Menu counts real time, so the slide still
            // plays with timeScale at 0.
            pausePanel.GetComponent<Menu>().down = true;
            pausePanel.GetComponent<Menu>().timer = pausePanel.GetComponent<Menu>().time;
            pausePanel.transform.localPosition = pausePanel.GetComponent<Menu>().startPosition;
            Time.timeScale = 0;
            pauseButton.SetActive(false);
            
        }
        else
        {
            Reports.sendReport("PauseOn");
            // Reverse of the pause case: snapped to endPosition, the panel slides back to
            // startPosition.
            pausePanel.GetComponent<Menu>().down = false;
            pausePanel.GetComponent<Menu>().timer = pausePanel.GetComponent<Menu>().time;
            pausePanel.transform.localPosition = pausePanel.GetComponent<Menu>().endPosition;
            Time.timeScale = 1;
            pauseButton.SetActive(true);
          
        }
    }

    public void backMenu()
    {
        Application.LoadLevel("mapStart");
        Time.timeScale = 1;
        pause = false;
    }
    public void restart()
    {
        
        Reports.sendReport("RestartButton_" + LoadMap.LoadLevelName);
        Application.LoadLevel("game");
        pause = false;
        Time.timeScale = 1;
    }
    public void openNext()
    {
       
        // The level name must be numeric; for example "7" becomes "8" before restart reloads the
        // game scene with it.
        LoadMap.LoadLevelName = (Convert.ToInt32(LoadMap.LoadLevelName) + 1).ToString();
       
        Reports.sendReport("NextLevel_" + LoadMap.LoadLevelName);
        restart();
    }
}
