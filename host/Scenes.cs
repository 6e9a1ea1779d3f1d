/*
 * Builds each scene in code when the engine asks for it by name. Build sends the name to one
 * builder, and "game" and "Tutor" share Game, passing the tutorial flag. Each builder first calls
 * UI, which sets the static uiCamera and uiRoot. Then it places sprites, buttons and scripts under
 * that root with Obj, Sprite and Message, with each button's message pointing at a Gui object or a
 * script holder. An unknown name prints a line and builds nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene in code, as the engine loads it from the editor: the objects, components,
/// references and inspector values that the game's scripts use. Art is names only.
/// </summary>
public static partial class Scenes
{
	/// <summary>The camera that shows the menus and the UI; UI units are pixels from the screen centre.</summary>
	public static Camera uiCamera;
	/// <summary>
	/// Set by UI on each scene build; Host compares objects' root transforms with it and stops
	/// object paths at it.
	/// </summary>
	public static GameObject uiRoot;
	/// <summary>
	/// Fly prefabs, fly skin materials and power bar materials are all made one per entry here, in
	/// this order, so index i means the same colour in each.
	/// </summary>
	static readonly string[] colorNames = { "green", "red", "blue", "yellow", "purple" };

	public static void Build(string name)
	{
		switch (name)
		{
			case "mapStart": MapStart(); break;
			case "settings": Settings(); break;
			case "shop": Shop(); break;
			case "levelScene": LevelScene(); break;
			case "BeforeLevel": BeforeLevel(); break;
			case "game": Game(false); break;
			case "Tutor": Game(true); break;
			default: Console.WriteLine("no scene named " + name); break;
		}
	}

	/// <summary>
	/// The parent is set first, so the scale, rotation and position that follow are local to it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An NGUI sprite: its scale is its size in pixels.</summary>
	static GameObject Sprite<T>(string name, GameObject parent, string sprite, float x, float y, float w = 120, float h = 60) where T : UISprite, new()
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<T>().spriteName = sprite;
		// The scale is set after Obj has reset it to 1, so a sprite is w by h pixels, 120 by 60 by
		// default.
		go.transform.localScale = new Vector3(w, h, 1);
		return go;
	}
	static GameObject Sprite(string name, GameObject parent, string sprite, float x, float y, float w = 120, float h = 60)
	{
		return Sprite<UISprite>(name, parent, sprite, x, y, w, h);
	}

	static UIButtonMessage Message(GameObject button, GameObject target, string function)
	{
		var m = button.AddComponent<UIButtonMessage>();
		// The target is stored as given; BonusButton, the shop packs and the level tiles pass
		// null.
		m.target = target;
		m.functionName = function;
		return m;
	}

	static GameObject Button(string name, GameObject parent, string sprite, float x, float y, GameObject target, string function)
	{
		GameObject go = Sprite(name, parent, sprite, x, y);
		Message(go, target, function);
		return go;
	}

	/// <summary>The UI camera and root at x; the camera is the main one in the menus.</summary>
	static void UI(float x, bool main)
	{
		GameObject cam = Obj(main ? "Main Camera" : "GUI Camera", null, x, 0, -10);
		if (main) cam.tag = "MainCamera";
		uiCamera = cam.AddComponent<Camera>();
		uiCamera.orthographicSize = 1;
		uiRoot = Obj("UI Root", null, x, 0, 0);
		uiRoot.transform.localScale = new Vector3(2f / Screen.height, 2f / Screen.height, 2f / Screen.height);
	}

	static GameObject Gui(bool iAmPause = false)
	{
		GameObject go = Obj("Gui", uiRoot);
		// iAmPause is true only for the in-game Gui; menu scenes use the default false.
		go.AddComponent<GuiInMap>().iAmPause = iAmPause;
		return go;
	}

	static ShowScore Score(float x, float y)
	{
		// Three digit sprites sit at x -40, 0 and 40, and the coin at -110, all in the Coins
		// object's own units.
		GameObject go = Obj("Coins", uiRoot, x, y);
		Sprite("Coin", go, "coin", -110, 0, 50, 50);
		var score = go.AddComponent<ShowScore>();
		score.number1 = Sprite("Digit1", go, "06-kn-0", -40, 0, 35, 50);
		score.number2 = Sprite("Digit2", go, "06-kn-0", 0, 0, 35, 50);
		score.number3 = Sprite("Digit3", go, "06-kn-0", 40, 0, 35, 50);
		return score;
	}

	static List<Material> Materials(string prefix, int count)
	{
		var list = new List<Material>();
		// Numbered from 0, so Materials("back", 4) gives back0 to back3, unlike Sounds, which
		// numbers from 1.
		for (int i = 0; i < count; i++) list.Add(new Material(prefix + i));
		return list;
	}
	static List<Material> FlyMaterials(int type)
	{
		// One material per colour for one fly type; type 2 gives fly2-green through fly2-purple.
		return new List<Material>(Array.ConvertAll(colorNames, c => new Material("fly" + type + "-" + c)));
	}
	static void SkinMaterials(Home home)
	{
		// Five fly types, 0 to 4, each with a full colour list, plus three base materials, base0
		// to base2.
		home.unitType0 = FlyMaterials(0);
		home.unitType1 = FlyMaterials(1);
		home.unitType2 = FlyMaterials(2);
		home.unitType3 = FlyMaterials(3);
		home.unitType4 = FlyMaterials(4);
		home.bases = Materials("base", 3);
	}

	static void MapStart()
	{
		Obj("startScene").AddComponent<startScene>();
		GameObject music = Obj("Music");
		music.tag = "music";
		// The music object is tagged and its AudioSource starts disabled; KeeponLoad sits on the
		// same object.
		music.AddComponent<AudioSource>().enabled = false;
		music.AddComponent<KeeponLoad>();
		UI(0, true);
		GameObject gui = Gui();
		var language = Obj("Menu", uiRoot).AddComponent<LanguageStartScene>();
		language.crazyfly = Sprite("Logo", uiRoot, "menu-logo", 0, 180, 500, 250);
		language.buttonNext = Button("Play", uiRoot, "01-menu-knopka-play", 150, -46, gui, "LoadLevelsScene");
		GameObject slide = Obj("SettingsSlide", uiRoot, -150, -100);
		// The slide's tween target equals its own starting position.
		slide.AddComponent<TweenPosition>().to = new Vector3(-150, -100, 0);
		language.buttonSettings = Button("Settings", slide, "01-menu-knopka-sett", 0, 0, gui, "LoadSettings");
		language.buttonShop = Button("Shop", uiRoot, "knopki-shop", 0, -200, gui, "LoadShop");
	}

	/// <summary>
	/// The message sits on the outer object and the sliced sprite on its child, so Press finds the
	/// outer object by name and places it by its position.
	/// </summary>
	static GameObject SettingsButton(string name, float x, float y, GameObject target, string function)
	{
		GameObject go = Obj(name, uiRoot, x, y);
		Sprite<UISlicedSprite>("Sprite", go, "", 0, 0, 160, 60);
		Message(go, target, function);
		return go;
	}

	static void Settings()
	{
		UI(0, true);
		GameObject gui = Gui();
		GameObject holder = Obj("SettingButtons", uiRoot);
		var s = holder.AddComponent<SettingButtons>();
		// Every settings button sends its message to the holder itself, where SettingButtons runs.
		s.sound = SettingsButton("Sound", -400, 200, holder, "SoundButton");
		s.help = SettingsButton("Hints", -400, 120, holder, "HelpButton");
		s.bonus = SettingsButton("Bonus", -400, 40, holder, "BonusButton");
		s.color = SettingsButton("Color", -400, -40, holder, "changeColor");
		s.language = SettingsButton("Language", -400, -120, holder, "Changelanguage");
		s.skins = SettingsButton("Skins", 0, -200, holder, "changeType");
		s.bases = SettingsButton("Bases", 300, -200, holder, "Changebases");
		s.buySkins = Button("BuySkin", uiRoot, "knopki-buy", 0, -270, holder, "buySkin");
		s.buyBases = Button("BuyBase", uiRoot, "knopki-buy", 300, -270, holder, "buyBase");
		// Both buy buttons start inactive, so Press cannot find them until something activates
		// them.
		s.buySkins.SetActive(false);
		s.buyBases.SetActive(false);
		s.showScore = Score(450, 300);
		GameObject skinHolder = Obj("SkinHolder", holder);
		var skins = skinHolder.AddComponent<Home>();
		// This Home only holds the skin material lists, and it is disabled.
		skins.enabled = false;
		SkinMaterials(skins);
		s.home = skinHolder;
		s.obj = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Three preview flies sit at x -60, 0 and 60, and two preview heaps at 200 and 350,
			// each heap with its own Home and full skin lists.
			s.obj[i] = Obj("PreviewFly" + (i + 1), uiRoot, -60 + 60 * i, 0);
			s.obj[i].AddComponent<Renderer>();
		}
		s.homes = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			s.homes[i] = Obj("PreviewHeap" + (i + 1), uiRoot, 200 + 150 * i, 0);
			s.homes[i].AddComponent<Renderer>();
			SkinMaterials(s.homes[i].AddComponent<Home>());
		}
		Button("Back", uiRoot, "knopki-back", -500, -300, gui, "LoadStartSceneAndSaveSettings");
	}

	static void Shop()
	{
		UI(0, true);
		GameObject gui = Gui();
		ShowScore score = Score(450, 300);
		string[] names = { "Pack10", "Pack50", "Pack150" };
		for (int i = 0; i < 3; i++)
		{
			// The packs sit at x -300, 0 and 300 with payIndex 0, 1 and 2. Their "buy" messages
			// have a null target.
			GameObject pack = Button(names[i], uiRoot, "shop-" + names[i].ToLower(), -300 + 300 * i, 0, null, "buy");
			var s = pack.AddComponent<shop>();
			s.payIndex = i;
			s.showScore = score;
		}
		Button("Back", uiRoot, "knopki-back", -500, -300, gui, "LoadStartScene");
	}

	static void LevelScene()
	{
		UI(0, true);
		GameObject gui = Gui();
		ShowScore score = Score(450, 300);
		GameObject buy = Button("Buy", uiRoot, "knopki-buy3", 0, 0, null, "buyLevel");
		buy.AddComponent<BuyLevel>().showScore = score;
		buy.SetActive(false);
		GameObject mover = Obj("LevelsMove", uiRoot);
		mover.tag = "moveLevels";
		var move = mover.AddComponent<LevelsMove>();
		move.moveTime = 0.3f;
		move.minX = 20;
		// Two panels of 8 tiles each. i%4 gives the column, at x -420, -140, 140 and 420, and i/4
		// gives the row, at y 120 and -120.
		for (int p = 0; p < 2; p++)
		{
			GameObject panel = Obj("Panel" + (p + 1), mover);
			move.panels.Add(panel);
			for (int i = 0; i < 8; i++)
			{
				var to = new Vector3(-420 + 280 * (i % 4), 120 - 240 * (i / 4), 0);
				GameObject tile = Obj((i + 1).ToString(), panel);
				var mtp = tile.AddComponent<MoveToPosition>();
				mtp.To = to;
				mtp.FromRight = to + new Vector3(Screen.width, 0, 0);
				mtp.FromLeft = to - new Vector3(Screen.width, 0, 0);
				mtp.time = 0.3f;
				// The first panel's tiles start in place; the second panel's start one screen
				// width to the right.
				tile.transform.localPosition = p == 0 ? mtp.To : mtp.FromRight;
				Sprite("Tile", tile, "06-kn-tile", 0, 0, 200, 200);
				var show = tile.AddComponent<ShowLevels>();
				// Levels count across panels, so on the second panel, tile i = 3 is level 12.
				show.level = p * 8 + i + 1;
				show.Number1 = Sprite("Number1", tile, "", 20, 0, 35, 50);
				show.Number2 = Sprite("Number2", tile, "", -20, 0, 35, 50);
				show.Lock = Sprite("Lock", tile, "lock", 0, -60, 60, 60);
				show.buttonBuy = buy;
				// Every tile sends clickShow with a null target; they all share the one hidden Buy
				// button.
				Message(tile, null, "clickShow");
			}
		}
		GameObject grid = Obj("Grid", uiRoot);
		var all = grid.AddComponent<make8x9levels>();
		all.panel = grid;
		// The grid's button prefab carries a sprite and a child holding a UILabel.
		all.button = Engine.Prefab(Obj("LevelButton"));
		all.button.AddComponent<UISprite>().spriteName = "level-button";
		Obj("Label", all.button).AddComponent<UILabel>();
		Button("Back", uiRoot, "knopki-back", -500, -300, gui, "LoadStartScene");
	}

	static void BeforeLevel()
	{
		UI(0, true);
		GameObject gui = Gui();
		GameObject number = Obj("LevelNumber", uiRoot, 0, 250);
		var menu = number.AddComponent<Menu>();
		menu.time = 1;
		// Start and end positions are equal, so this Menu does not move the number.
		menu.startPosition = menu.endPosition = number.transform.localPosition;
		menu.Number1 = Sprite("Number1", number, "", 40, 0, 70, 100);
		menu.Number2 = Sprite("Number2", number, "", -40, 0, 70, 100);
		var help = Obj("Help", uiRoot).AddComponent<RandomHelp>();
		help.names = new List<string> { "help-ru-1", "help-ru-2", "help-ru-3" };
		help.namesEnglish = new List<string> { "help-en-1", "help-en-2", "help-en-3" };
		help.rusHelp = Sprite("HelpRussian", help.gameObject, "", 0, 0);
		help.engHelp = Sprite("HelpEnglish", help.gameObject, "", 0, 0);
		GameObject ads = Obj("Ads", uiRoot);
		ads.AddComponent<callAdd>();
		// Play has two messages, makeAdd to the Ads object and loadGame to Gui, so one press sends
		// both.
		GameObject play = Button("Play", uiRoot, "knopki-play", 400, -250, ads, "makeAdd");
		Message(play, gui, "loadGame");
		Button("Back", uiRoot, "knopki-back", -500, -300, gui, "loadLevels");
	}
}
