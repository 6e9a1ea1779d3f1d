/*
 * Shows one hint sprite chosen at random, from names for Russian and namesEnglish otherwise,
 * hiding the other language's hint.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomHelp : MonoBehaviour {

	public List<string> names;
	public List<string> namesEnglish;
	public GameObject rusHelp;
	public GameObject engHelp;
	// Use this for initialization
	void Start () {
		// Both picks run first, so both lists must be non-empty; Random.Range with int bounds
		// gives 0 to Count - 1.
		string helpName = names[Random.Range(0, names.Count)];
		string helpNameEnglish = namesEnglish[Random.Range(0, namesEnglish.Count)];
		if (Data.language == "russian")
		{
			rusHelp.GetComponent<UISprite>().spriteName = helpName;
            rusHelp.transform.localScale = new Vector3(700,510,1);
            engHelp.SetActive(false);
		}
		else
		{
			engHelp.GetComponent<UISprite>().spriteName = helpNameEnglish;
            engHelp.transform.localScale = new Vector3(700, 510, 1);
            rusHelp.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
