/*
 * A level tile: Start draws the level number with one or two digit sprites and hides the lock for
 * passed levels, and clickShow either opens an unlocked level or moves the shared buy button onto
 * a locked tile.
 */
using System;
using UnityEngine;

public class ShowLevels : MonoBehaviour {
	public int level;

    public GameObject Number1;
    public GameObject Number2;
	public GameObject Lock;

    public GameObject buttonBuy;
    // Use this for initialization
	public void clickShow()
	{
        // Taps are ignored while the LevelsMove on the object tagged moveLevels has iCantMove set.
        if (!Lock.active && !GameObject.FindGameObjectWithTag("moveLevels").GetComponent<LevelsMove>().iCantMove)
        {
            LoadMap.LoadLevelName = level.ToString();
            Destroy(GameObject.FindWithTag("music"));
            Application.LoadLevel("BeforeLevel");

        }
        if (Lock.active && !GameObject.FindGameObjectWithTag("moveLevels").GetComponent<LevelsMove>().iCantMove)
        {
            buttonBuy.SetActive(true);
            // Reparenting lets BuyLevel find this tile's Lock through its parent after purchase.
            buttonBuy.transform.parent = this.transform;
            buttonBuy.transform.position = buttonBuy.transform.parent.position + new Vector3(0, -0.3f, -0.03f);
		    buttonBuy.GetComponent<BuyLevel>().level = level;
        }
	}
	void Start () {
        if (level < 10)
        {
            if (Number1 != null && Number2 != null)
            {
                Number1.GetComponent<UISprite>().spriteName = "06-kn-" + level;
                Number1.transform.localScale = new Vector3(35,50,1);
				Number1.transform.localPosition = (Number1.transform.localPosition + Number2.transform.localPosition)/2;
                Number2.SetActive(false);
            }
        }
        else
        {
            if (Number1 != null && Number2 != null)
            {
                // Level 23 puts 2 on Number2 and 3 on Number1; from level 100 on only the first
                // two digits show.
                Number2.GetComponent<UISprite>().spriteName = "06-kn-" + level.ToString()[0];
                Number2.transform.localScale = new Vector3(35, 50, 1);
                Number1.GetComponent<UISprite>().spriteName = "06-kn-" + level.ToString()[1];
                Number1.transform.localScale = new Vector3(35, 50, 1);

            }
        }
		if (Data.LevelsIPassed.Contains(level)){Lock.SetActive(false);}
	}

	public void Back()
	{
        Application.LoadLevel("levelScene");
	}
}
