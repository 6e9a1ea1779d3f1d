/*
 * Checks the start menu, settings, skin buying, the level list and the screen before a level. It
 * works by pressing buttons and reading sprite names, material names and active flags. Coins are
 * added through CheckSettings.addMoney, and purchases are judged by CheckSettings.setting.money
 * afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Reads the first UISprite under the first active object with that name.
	/// </summary>
	static string Sprite(string name) { return Play.Find(name).GetComponentInChildren<UISprite>().spriteName; }

	[Fact]
	public void MenuArtFollowsTheLanguage()
	{
		using var play = new Play();
		Assert.Equal("menu-logo", Sprite("Logo"));
		Assert.True(Play.Find("Music").GetComponent<AudioSource>().enabled);
		Assert.Equal(new Vector3(-150, -46, -35), Play.Find("SettingsSlide").transform.localPosition);
		// A single Language press swaps the menu art away from the english defaults.
		play.Do("press Settings", "press Language", "press Back");
		Assert.Equal("menu-logo2", Sprite("Logo"));
		Assert.Equal("knopki-magazin", Sprite("Shop"));
	}

	[Fact]
	public void SettingsChangeTheScreenAndSurviveARestart()
	{
		using var play = new Play();
		// Each setting is pressed once; choosing Bases shows base1 on the heap preview along with
		// a BuyBase button.
		play.Do("press Settings", "press Sound", "press Hints", "press Bonus", "press Color", "press Bases");
		Assert.Equal("base1", Play.Find("PreviewHeap1").renderer.material.name);
		Assert.True(Play.Find("BuyBase").activeSelf);
		// Pressing Language here resets the preview to base0 and hides BuyBase.
		play.Do("press Language");
		Assert.Equal("base0", Play.Find("PreviewHeap1").renderer.material.name);
		Assert.False(Play.Shown("BuyBase"));
		// Restarting on the same save folder means every value below must come back from the save
		// files.
		play.Restart();
		play.Do("press Settings");
		Assert.Equal("04-menu-knopka-zvuk02", Sprite("Sound"));
		Assert.Equal("04-menu-knopka-podskaz02", Sprite("Hints"));
		Assert.Equal("04-menu-knopka-bonus02", Sprite("Bonus"));
		Assert.Equal("flag-ing-64", Sprite("Language"));
		Assert.Equal("fly0-red", Play.Find("PreviewFly1").renderer.material.name);
		Assert.Equal("base0", Play.Find("PreviewHeap1").renderer.material.name);
		Assert.True(RandomFlower.noFlower && HelpBar.notWork && Data.musicOff);
		play.Do("press Back");
		// Music turns off once the settings are left, matching Data.musicOff.
		Assert.False(Play.Find("Music").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void ASkinCostsTenCoinsOrOpensTheShop()
	{
		using var play = new Play();
		// With no coins, BuySkin opens the shop instead.
		play.Do("press Settings", "press Skins", "press BuySkin");
		Assert.Equal("shop", Engine.loadedLevel);
		// 12 coins minus a cost of 10 leaves the 2 checked next, and the skin is switched to type
		// 1.
		CheckSettings.addMoney(12);
		play.Do("press Back", "press Settings", "press Skins", "press BuySkin");
		Assert.Equal(2, CheckSettings.setting.money);
		Assert.Equal(1, Home.type);
		Assert.False(Play.Find("SettingButtons").GetComponent<SettingButtons>().buySkins.activeSelf);
		Assert.Equal("fly1-green", Play.Find("PreviewFly1").renderer.material.name);
		// Cycling through the skins five more times leaves type 1 selected and keeps the buy
		// button hidden.
		play.Do("press Skins", "press Skins", "press Skins", "press Skins", "press Skins");
		Assert.Equal(1, Home.type);
		Assert.False(Play.Find("SettingButtons").GetComponent<SettingButtons>().buySkins.activeSelf);
	}

	static bool Locked(int level)
	{
		// Takes the first ShowLevels for that level and reads its Lock flag; throws if there is
		// none.
		return Engine.Scene().Select(o => o.GetComponent<ShowLevels>()).First(s => s != null && s.level == level).Lock.activeSelf;
	}

	[Fact]
	public void TheLevelListShowsLocksSwipesAndSellsLevels()
	{
		using var play = new Play();
		play.Do("press Play");
		Assert.True(Play.Shown("Music"));
		Assert.False(Locked(1));
		Assert.True(Locked(2));
		// 72 level buttons, and the last Label in the scene reads "72".
		Assert.Equal(72, Engine.Scene().Count(o => o.name == "LevelButton(Clone)"));
		Assert.Equal("72", Engine.Scene().Last(o => o.name == "Label").GetComponent<UILabel>().text);
		// The swipe is followed by two seconds so the list can settle on the next page before "2"
		// is pressed.
		play.Do("drag 900 400 500 400", "wait 2", "press 2");
		Assert.Equal(new Vector3(-140, 120, 0), Play.Find("Panel2").transform.GetChild(1).localPosition);
		Assert.Equal(10, Play.Find("Buy").GetComponent<BuyLevel>().level);
		play.Do("press Buy");
		Assert.Equal("shop", Engine.loadedLevel);
		CheckSettings.addMoney(3);
		// Three coins buy level 3 exactly, leaving 0, and the level is added to the passed list.
		play.Do("press Back", "press Play", "press 3", "press Buy");
		Assert.False(Locked(3));
		Assert.Equal(0, CheckSettings.setting.money);
		Assert.Contains(3, Data.LevelsIPassed);
		play.Do("press 3");
		Assert.Equal("BeforeLevel", Engine.loadedLevel);
	}

	[Fact]
	public void BeforeALevelTheNumberAHintAndPlay()
	{
		using var play = new Play();
		// Unlocks level 12 before the menu loads.
		Data.save(12, false);
		play.Do("press Play", "drag 900 400 500 400", "wait 2", "press 4");
		Assert.Equal("06-kn-1", Sprite("Number2"));
		Assert.Equal("06-kn-2", Sprite("Number1"));
		Assert.StartsWith("help-en-", Sprite("HelpEnglish"));
		Assert.False(Play.Find("Help").transform.GetChild(0).gameObject.activeSelf);
		play.Do("press Play");
		Assert.Equal("game", Engine.loadedLevel);
		// Back at the menu, level 1 still opens the tutorial.
		play.Do("wait 4", "press Pause", "wait 1", "press PauseMenu", "press Play", "press 1", "press Play");
		Assert.Equal("Tutor", Engine.loadedLevel);
	}

	[Fact]
	public void TheBackKeyQuitsTheStartMenu()
	{
		using var play = new Play();
		// Escape on the start menu sets Engine.quit.
		play.Do("key Escape");
		Assert.True(Engine.quit);
	}
}
