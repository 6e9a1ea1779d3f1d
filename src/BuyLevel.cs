/*
 * Unlocks a level tile for 3 money, or opens the shop when less is held.
 */
using System;
using UnityEngine;

public class BuyLevel : MonoBehaviour {

	public int level;
    public ShowScore showScore;
	void Start () {
	
	}
	
	public void buyLevel()
    {
        if (CheckSettings.setting.money >= 3)
        {
            Data.save(Convert.ToInt32(level), false);
            CheckSettings.buySomething(3);
            // The parent is the tapped tile, set by ShowLevels.clickShow before the button shows,
            // so its lock is hidden.
            gameObject.transform.parent.GetComponent<ShowLevels>().Lock.SetActive(false);
            gameObject.SetActive(false);
            showScore.checkScore();
        }
        else
        {
            Reports.sendReport("LoadShopNoMoney");
            Application.LoadLevel("shop");
            
        }   
    }

	void Update () {
	
	}
}
