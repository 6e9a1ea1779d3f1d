/*
 * Picks the start menu's logo and button sprites by Data.language: only the exact value "russian"
 * gets the Russian set, and any other value gets the English one. Each branch also adjusts sizes
 * for its own art.
 */
using UnityEngine;

public class LanguageStartScene : MonoBehaviour {

	public GameObject crazyfly;
	public GameObject buttonNext;
	public GameObject buttonSettings;
	public GameObject buttonShop;

	// Use this for initialization
	void Start () {
		if (Data.language == "russian")
		{
			crazyfly.GetComponentInChildren<UISprite>().spriteName = "menu-logo2";
			buttonNext.GetComponentInChildren<UISprite>().spriteName = "01-menu-knopka02";
			buttonSettings.GetComponentInChildren<UISprite>().spriteName = "01-menu-knopka01";
			buttonShop.GetComponentInChildren<UISprite>().spriteName = "knopki-magazin";
			// Sets a fixed size for the shop button and makes the logo 50 units shorter.
			buttonShop.transform.localScale = new Vector3(176,50,1);
			crazyfly.transform.localScale = new Vector3(crazyfly.transform.localScale.x, crazyfly.transform.localScale.y-50,1);
		}
		else
		{
			crazyfly.GetComponentInChildren<UISprite>().spriteName = "menu-logo";
			buttonNext.GetComponentInChildren<UISprite>().spriteName = "01-menu-knopka-play";
			buttonSettings.GetComponentInChildren<UISprite>().spriteName = "01-menu-knopka-sett";
			buttonShop.GetComponentInChildren<UISprite>().spriteName = "knopki-shop";
			// Only the English layout moves the settings button's tween target and makes it 6
			// units taller.
			buttonSettings.transform.parent.GetComponent<TweenPosition>().to = new Vector3(-150, -46, -35);
			buttonSettings.transform.localScale = new Vector3(buttonSettings.transform.localScale.x, buttonSettings.transform.localScale.y+6, buttonSettings.transform.localScale.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
