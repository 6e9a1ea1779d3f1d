/*
 * Applies one of three timed power-ups to the player's side and then removes this bonus from the
 * user's bonus list and refreshes that list's display.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	public int index;

	/// <summary>
	/// index must be a valid position in the user's bonuses list when this runs, because RemoveAt
	/// uses it directly.
	/// </summary>
	public void destroyBonus()
	{
		GameObject.FindGameObjectWithTag("user").GetComponent<User>().bonuses.RemoveAt(index);
		GameObject.FindGameObjectWithTag("user").GetComponent<User>().ShowGui();


	}

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Only units whose myId is 1 get lives set to 2 and chackTimer set to 4; other units are
	/// untouched.
	/// </summary>
	public void bonusChack()
	{
		foreach(GameObject unitObj in GameObject.FindGameObjectsWithTag("unit"))
		{
			if(unitObj.GetComponent<UnitModel>().myId == 1)
			{
				unitObj.GetComponent<UnitModel>().lives = 2;
				unitObj.GetComponent<UnitModel>().chackTimer = 4;
			}
		}
		destroyBonus();
	}
		
	public void bonusGhoust()
	{
		foreach(GameObject unitObj in GameObject.FindGameObjectsWithTag("unit"))
		{
			if(unitObj.GetComponent<UnitModel>().myId == 1)
			{
				// Speed is always derived from normalSpeed and not from the current speed, so a
				// normalSpeed of 2 gives 6 even if the bonus is taken twice.
				unitObj.GetComponent<UnitModel>().speed = unitObj.GetComponent<UnitModel>().normalSpeed * 3;
				unitObj.GetComponent<UnitModel>().goustTimer = 4;
				unitObj.GetComponent<UnitModel>().noCollision = true;
			}
		}
		destroyBonus();
	}
	
	public void bonusFinger()
	{
		// MouseClickInGame.Update counts fingerTime down each frame. While it stays above zero,
		// clicks kill enemy units that are not fighting.
		GameObject.FindGameObjectWithTag("user").GetComponent<MouseClickInGame>().fingerTime = 4;
		destroyBonus();
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
