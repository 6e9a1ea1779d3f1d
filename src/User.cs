using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Holds this side's bonus items and shows one button for each. makeRandomBonus draws a bonus by
/// weight, and ShowGui then rebuilds every button in a row.
/// </summary>
public class User : MonoBehaviour {
	public enum bonus {
		chack,ghoust,finger
	}
	//============================
	public List<bonus> bonuses;
	public List<GameObject> buttons;
	public List<int> probability;//3  left,mid,right
	public int Id;
	public GameObject startPoint;
	public GameObject parentPanel;
	//button prefabs
	public GameObject GhoustBtn;
	public GameObject ChackBtn;
	public GameObject FingerBtn;
	//============================
		public void makeRandomBonus(){
		// Needs at least three weights. The first weight gives ghoust, the second chack and the
		// third finger. With 5, 3 and 2, a value below 5 gives ghoust, 5 to 8 gives chack and 8 or
		// more gives finger. Random.value can be 1, and that maximum falls to finger.
		float randomValue = Random.value*(probability[0]+probability[1]+probability[2]);
		if(randomValue<probability[0]){
			bonuses.Add(bonus.ghoust);
		}
		if(randomValue>=probability[0] && randomValue < probability[0]+probability[1]){
			bonuses.Add(bonus.chack);
		}
		if(randomValue>= probability[0]+probability[1]){
			bonuses.Add(bonus.finger);
		}
		ShowGui();
	}
	void Start () {
		buttons = new List<GameObject>();
		bonuses = new List<bonus>();
		ShowGui();
		
	}
	public void ShowGui(){
		//destroy all
		foreach(GameObject go in buttons){
			// The old buttons are destroyed before new ones are made, so the row always matches
			// bonuses.
			Destroy(go);
		}
		//make all
		Vector3 offset = new Vector3(0,0,0);
		int index=0;
		foreach(bonus b in bonuses){
			GameObject btn = null;
			switch(b){
				case bonus.chack :
				btn = (GameObject)Instantiate(ChackBtn);
				break;
				case bonus.finger:
				btn = (GameObject)Instantiate(FingerBtn);
				break;
				case bonus.ghoust:
				btn = (GameObject)Instantiate(GhoustBtn);
				break;
			}
			btn.transform.position = startPoint.transform.position;
			btn.transform.parent = parentPanel.transform;
			// The index is the bonus's position in bonuses.
			btn.GetComponent<Bonus>().index = index;
			btn.transform.localPosition+=offset;
			btn.transform.localScale = new Vector3(1,1,1);
			buttons.Add(btn);
			// Each further button sits 80 local units to the left of the one before.
			offset+=new Vector3(-80f,0,0);
			index++;
		}
	}
	void Update () {
	}
}
