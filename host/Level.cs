/*
 * Builds the game and tutorial level scenes in code, and the prefabs they spawn. Game makes the
 * cameras, background, pause menu, end screen, start countdown and input objects, then hands
 * prefabs to LoadMap, the bonus user and two spawners. The prefab builders run once per build.
 * Flies makes one speech, fog, splash and sound set, and all five flies share it. Both heap
 * prefabs share the same fly list and fly-away sound with the flower prefab. Game calls UI first,
 * because that call sets Scenes.uiRoot and Scenes.uiCamera, which the later UI pieces are parented
 * to or read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The level scenes (game, and Tutor: the same with the tutorial on) and their prefabs.</summary>
public static partial class Scenes
{
	/// <summary>
	/// Every prefab here starts as a fresh object from Obj with unit scale and zero position,
	/// before Engine.Prefab takes it.
	/// </summary>
	static GameObject Prefab(string name) { return Engine.Prefab(Obj(name)); }

	/// <summary>
	/// Play is called on the prefab object itself as it is built, and its DestoryAfterTime timer is
	/// set to 1.
	/// </summary>
	static GameObject Sound(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<AudioSource>().Play();
		go.AddComponent<DestoryAfterTime>().timer = 1;
		return go;
	}
	static GameObject[] Sounds(string name, int count)
	{
		var list = new GameObject[count];
		// Names are numbered from 1, so Sounds("DeathSound", 5) builds DeathSound1 through
		// DeathSound5.
		for (int i = 0; i < count; i++) list[i] = Sound(name + (i + 1));
		return list;
	}

	/// <summary>A clip that plays as its object starts and sends message to it when it ends.</summary>
	static void AutoClip(GameObject go, string clip, float length, string message)
	{
		// The clip is added with its end message, made the default clip and set to play
		// automatically, so it starts with the object without any script call.
		var animation = go.AddComponent<Animation>();
		animation.AddClip(clip, length, message);
		animation.clip = clip;
		animation.playAutomatically = true;
	}

	/// <summary>
	/// There are two variants: the tutor one keeps its label visible, and the normal one hides it
	/// until a clip reveals it. Flies builds both and gives every fly both.
	/// </summary>
	static GameObject Speach(bool tutor)
	{
		GameObject root = Prefab(tutor ? "SpeachTutor" : "Speach");
		root.tag = "speach";
		// The root's TweenWithCamera and the text's WriteGuiText get the same reference camera
		// size, 12, and unit scale, so they scale from one baseline.
		var follow = root.AddComponent<TweenWithCamera>();
		follow.normalCameraSize = 12;
		follow.myNormalSize = new Vector3(1, 1, 1);
		GameObject text = Obj("Text", root);
		var write = text.AddComponent<WriteGuiText>();
		write.aim = root;
		write.posCenterLine = text;
		write.normalCameraSize = 12;
		write.myNormalSize = new Vector3(1, 1, 1);
		text.AddComponent<TweenScale>();
		var label = text.AddComponent<UILabel>();
		// The tutor variant returns here with its label still enabled and DestroyFog on a 3 second
		// timer, skipping the reveal set up below.
		if (tutor)
		{
			root.AddComponent<DestroyFog>().destroyTimer = 3;
			return root;
		}
		root.AddComponent<DestoryAfterTime>().timer = 3;
		// The normal label starts disabled; the 0.2 long ShowText clip sends LabelTrue to the text
		// object, whose LabelVisible holds that same object as its label.
		label.enabled = false;
		text.AddComponent<LabelVisible>().label = text;
		AutoClip(text, "ShowText", 0.2f, "LabelTrue");
		return root;
	}

	/// <summary>
	/// Makes one fly prefab per entry of colorNames, Fly1 to Fly5, so fly i goes with colour
	/// colorNames[i]. The objects built above are single shared prefabs, so one change to them
	/// affects every fly.
	/// </summary>
	static List<GameObject> Flies()
	{
		GameObject speach = Speach(false), speachTutor = Speach(true);
		GameObject fog = Prefab("Fog");
		fog.AddComponent<Renderer>().material = new Material("fog");
		var rise = fog.AddComponent<DestroyFog>();
		rise.destroyTimer = 0.6f;
		rise.upSpeed = 1;
		// Six splash prefabs, Hlop1 to Hlop6, each with a matching material hlop1 to hlop6 and a
		// DestoryAfterTime timer of 4.
		var hlops = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			hlops[i] = Prefab("Hlop" + (i + 1));
			hlops[i].AddComponent<Renderer>().material = new Material("hlop" + (i + 1));
			hlops[i].AddComponent<DestoryAfterTime>().timer = 4;
		}
		GameObject[] deaths = Sounds("DeathSound", 5), speaches = Sounds("SpeachSound", 6);
		var flies = new List<GameObject>();
		for (int i = 0; i < colorNames.Length; i++)
		{
			GameObject fly = Prefab("Fly" + (i + 1));
			fly.tag = "unit";
			var box = fly.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// The trigger box is 0.5 by 0.5 in the plane and 2 deep in z.
			box.size = new Vector3(0.5f, 0.5f, 2);
			var u = fly.AddComponent<UnitModel>();
			// speed and normalSpeed both start at 4; the distance limits keep minDistance 0.5
			// below maxDistance 1.5, and deathRadius is 0.3.
			u.speed = u.normalSpeed = 4;
			u.rotateSpeed = 600;
			u.maxDistance = 1.5f;
			u.minDistance = 0.5f;
			u.deathRadius = 0.3f;
			u.view = Obj("view", fly);
			u.view.AddComponent<Renderer>();
			u.dirrectionObject = Obj("dirrection", fly);
			u.speachPrefab = speach;
			u.speachPrefabTutor = speachTutor;
			u.fog = fog;
			u.Hlops = hlops;
			u.music = deaths;
			u.musicSpeach = speaches;
			flies.Add(fly);
		}
		return flies;
	}

	/// <summary>
	/// The Fade child starts inactive and carries two 0.5 long clips, HomeClicked and GoToHome,
	/// neither of which sends a message.
	/// </summary>
	static GameObject Fade(GameObject parent)
	{
		GameObject fade = Obj("Fade", parent);
		fade.AddComponent<Renderer>().material = new Material("fade");
		var clips = fade.AddComponent<Animation>();
		clips.AddClip("HomeClicked", 0.5f);
		clips.AddClip("GoToHome", 0.5f);
		fade.SetActive(false);
		return fade;
	}

	/// <summary>The Home sits on a child of the root; FlyToHome is its sibling, Fade its child.</summary>
	static GameObject HomePrefab(string name, int maxCount, float breed, List<GameObject> flies, GameObject flyAway)
	{
		// Only the root is a prefab; the tagged Home child is made under it with Obj. Game passes
		// HomeKaka 30 and 0.04, and HomeRabish 18 and 0.1, as maxCount and partUnitInaSecond.
		// radius and homeRadius both get 2, and SkinMaterials fills the fly and base material
		// lists.
		GameObject root = Prefab(name);
		GameObject heap = Obj("Home", root);
		heap.tag = "home";
		heap.AddComponent<Renderer>();
		heap.AddComponent<MeshCollider>();
		var home = heap.AddComponent<Home>();
		home.maxCount = maxCount;
		home.partUnitInaSecond = breed;
		home.radius = home.homeRadius = 2;
		home.unit = flies;
		home.flyAway = flyAway;
		SkinMaterials(home);
		home.Fade = Fade(heap);
		home.FlyToHome = Obj("FlyToHome", root);
		return root;
	}

	/// <summary>Root Flower (iAmFloweer, the appearing clip) with the child Flower that holds the Home.</summary>
	static GameObject FlowerPrefab(GameObject flyAway)
	{
		// Unlike a heap, the flower's Home gets no fly list and no skin materials, and its
		// MeshCollider starts disabled. Its Fade hangs from the root, not from the Home object.
		GameObject root = Prefab("Flower");
		root.tag = "flower";
		GameObject flower = Obj("Flower", root);
		flower.AddComponent<Renderer>();
		flower.AddComponent<MeshCollider>().enabled = false;
		var home = flower.AddComponent<Home>();
		home.iAmFlower = true;
		// Materials numbers from 0, so these are flower0 through flower6.
		home.Flowers = Materials("flower", 7);
		home.dtimeForFlower = 2;
		home.flyAway = flyAway;
		home.radius = home.homeRadius = 1.5f;
		home.Fade = Fade(root);
		home.FlyToHome = Obj("FlyToHome", root);
		root.AddComponent<iAmFloweer>().main = flower;
		// The 2 long FlowerAppear clip sends makeMeFlower to the root, whose iAmFloweer points at
		// the inner Flower object.
		AutoClip(root, "FlowerAppear", 2, "makeMeFlower");
		return root;
	}

	/// <summary>
	/// The web is a 4 by 4 by 4 trigger. Pautina works with a collider size between minCollider 2.5
	/// and maxColider 4, a timeScaleCollider of 2 and timerOut 12, and its TweenScale starts
	/// disabled.
	/// </summary>
	static GameObject WebPrefab()
	{
		GameObject web = Prefab("Pautina");
		web.tag = "pautina";
		web.AddComponent<Renderer>().material = new Material("pautina");
		var box = web.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(4, 4, 4);
		web.AddComponent<TweenScale>().enabled = false;
		var p = web.AddComponent<Pautina>();
		p.timerOut = 12;
		p.outSpeed = 1;
		p.maxColider = 4;
		p.minCollider = 2.5f;
		p.timeScaleCollider = 2;
		web.AddComponent<showCollider>();
		return web;
	}

	/// <summary>
	/// The sprite name prefixes the function name, so bonusChack shows sprite bonus-bonusChack. The
	/// message has a null target.
	/// </summary>
	static GameObject BonusButton(string name, string function)
	{
		GameObject button = Prefab(name);
		button.AddComponent<UISprite>().spriteName = "bonus-" + function;
		button.AddComponent<Bonus>();
		Message(button, null, function);
		return button;
	}

	/// <summary>
	/// The spawner is a plain scene object, not a prefab. It holds the prefab, the tag to check and
	/// the FlowerTimer period.
	/// </summary>
	static void Spawner(string name, GameObject prefab, string tagCheck, float every)
	{
		var spawn = Obj(name).AddComponent<RandomFlower>();
		spawn.flower = prefab;
		spawn.tagCheck = tagCheck;
		spawn.FlowerTimer = every;
	}

	static void Game(bool tutor)
	{
		// w and h are half the screen size in pixels, and UI positions are pixels from the screen
		// centre. At 1280 by 720, w is 640, h is 360, and the pause button lands at 590, 310.
		float w = Screen.width / 2f, h = Screen.height / 2f;
		// The UI camera and root sit at x 1000, far from the play area around the origin, and the
		// UI camera is not the main camera here.
		UI(1000, false);
		GameObject cam = Obj("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		// The orthographic size of 24 equals the largest of the zoom sizes set below.
		cam.AddComponent<Camera>().orthographicSize = 24;
		cam.AddComponent<AudioSource>();
		GameObject user = Obj("User");
		user.tag = "user";
		// The background sits at z 1, behind the rest, scaled 60 by 60 with a BoxCollider.
		GameObject back = Obj("Back", null, 0, 0, 1);
		back.tag = "back";
		back.transform.localScale = new Vector3(60, 60, 1);
		back.AddComponent<Renderer>();
		back.AddComponent<BoxCollider>();
		List<GameObject> flies = Flies();
		GameObject flyAway = Sound("FlyAwaySound");
		GameObject flower = FlowerPrefab(flyAway);
		var map = cam.AddComponent<LoadMap>();
		map.tutor = tutor;
		map.HomeKaka = HomePrefab("HomeKaka", 30, 0.04f, flies, flyAway);
		map.HomeRabish = HomePrefab("HomeRabish", 18, 0.1f, flies, flyAway);
		map.backs = Materials("back", 4);
		// The four colours pair by index with the materials back0 to back3 set just above.
		map.backsColors = new List<Color> { new Color(0.4f, 0.6f, 0.3f), new Color(0.6f, 0.5f, 0.3f), new Color(0.3f, 0.5f, 0.6f), new Color(0.5f, 0.5f, 0.5f) };
		map.sizeCoef = 1;
		map.AI = Prefab("AI");
		map.AI.tag = "ai";
		map.AI.AddComponent<AI>();
		map.back = back;
		map._user = user;

		var uiView = uiCamera.gameObject.AddComponent<UIViewport>();
		uiView.sourceCamera = uiCamera;
		uiView.topLeft = Obj("TopLeft", uiRoot, -w, h).transform;
		uiView.bottomRight = Obj("BottomRight", uiRoot, w, -h).transform;

		// The pause button starts inactive; MakeStartNumbers and checkEnd both hold it.
		GameObject pause = Sprite("Pause", uiRoot, "knopka-pause", w - 50, h - 50, 60, 60);
		pause.SetActive(false);
		// The panel starts 2h above centre, one full screen height up, and Menu moves it to the
		// centre over 0.5.
		GameObject panel = Obj("PausePanel", uiRoot, 0, 2 * h);
		var menu = panel.AddComponent<Menu>();
		menu.startPosition = panel.transform.localPosition;
		menu.endPosition = new Vector3(0, 0, 0);
		menu.time = 0.5f;
		menu.Number1 = Sprite("Number1", panel, "", 40, 150, 70, 100);
		menu.Number2 = Sprite("Number2", panel, "", -40, 150, 70, 100);
		GameObject gui = Gui(true);
		var guiInMap = gui.GetComponent<GuiInMap>();
		guiInMap.pauseButton = pause;
		guiInMap.pausePanel = panel;
		// The Pause button and the panel's Resume button both send Pause to the same Gui object.
		Message(pause, gui, "Pause");
		Button("Resume", panel, "knopka-play", 0, 40, gui, "Pause");
		Button("PauseRestart", panel, "knopka-restart", -150, -80, gui, "restart");
		Button("PauseMenu", panel, "knopka-menu", 150, -80, gui, "backMenu");

		GameObject bar = Obj("PowerBar", uiRoot, 0, h - 10);
		var help = bar.AddComponent<HelpBar>();
		help.plane = Prefab("Bar");
		help.plane.AddComponent<Renderer>();
		// There is one bar material per colour, bar-green to bar-purple, in colorNames order.
		help.colors = new List<Material>(Array.ConvertAll(colorNames, c => new Material("bar-" + c)));

		var end = Obj("End", uiRoot).AddComponent<checkEnd>();
		// Both end buttons start at -2h, a screen height below centre, and have tweens towards y
		// -200; the result panel starts at 2h and tweens to y 50.
		end.button1 = Button("Restart", uiRoot, "knopka-restart", -150, -2 * h, gui, "restart");
		end.button1.AddComponent<TweenPosition>().to = new Vector3(-150, -200, 0);
		end.button2 = Button("Menu", uiRoot, "knopka-menu", 150, -2 * h, gui, "backMenu");
		end.button2.AddComponent<TweenPosition>().to = new Vector3(150, -200, 0);
		end.main = Obj("Result", uiRoot, 0, 2 * h);
		end.main.AddComponent<TweenPosition>().to = new Vector3(0, 50, 0);
		GameObject result = Sprite("ResultSprite", end.main, "", 0, 0, 400, 200);
		// The result sprite's openNext message starts disabled, so Host.Press skips it until
		// something enables it.
		Message(result, gui, "openNext").enabled = false;
		// All three end tweens start disabled, so nothing moves until checkEnd acts.
		foreach (GameObject b in new[] { end.button1, end.button2, end.main }) b.GetComponent<TweenPosition>().enabled = false;
		end.buttonpause = pause;
		end.powersFalse = bar;
		end.Controller = user;
		end.goodEndMusic = Sound("WinSound");
		end.budEndMusic = Sound("LoseSound");

		var numbers = Obj("StartNumbers", uiRoot).AddComponent<MakeStartNumbers>();
		foreach (string n in new[] { "3", "2", "1" })
		{
			GameObject number = Prefab(n);
			number.AddComponent<UISprite>().spriteName = "start-" + n;
			number.AddComponent<DestoryAfterTime>().timer = 1;
			numbers.startNumbers.Add(number);
			// Each countdown number's when entry is the number itself, so the sprites start-3,
			// start-2 and start-1 pair with 3, 2 and 1.
			numbers.when.Add(float.Parse(n));
		}
		numbers.controller = user;
		numbers.pauseButton = pause;

		// The User object gets drag, zoom and click components first; MouseController then takes
		// all three as MD, MZ and MC.
		var drag = user.AddComponent<MouseDrag>();
		drag.moveSpeed = 1;
		drag.maxVectorLength = 50;
		drag.stopAcel = 0.9f;
		var zoom = user.AddComponent<MouseZoom>();
		zoom.camera = cam.camera;
		zoom.sizes = new List<float> { 6, 9, 12, 18, 24 };
		zoom.timeToZoom = 1;
		var click = user.AddComponent<MouseClickInGame>();
		click.camera = cam.camera;
		click.guiCamera = uiCamera;
		click.clickCoef = 1;
		click.flyFog = Prefab("FlyFog");
		click.flyFog.AddComponent<Renderer>().material = new Material("flyfog");
		click.flyFog.AddComponent<showGo>().time = 0.5f;
		var control = user.AddComponent<MouseController>();
		control.MD = drag;
		control.MZ = zoom;
		control.MC = click;
		control.deltaMove = 5;
		var player = user.AddComponent<User>();
		player.Id = 1;
		// There are three equal weights, the same count as the three bonus buttons set below.
		player.probability = new List<int> { 1, 1, 1 };
		player.startPoint = Obj("BonusStart", uiRoot, w - 60, -h + 60);
		player.parentPanel = Obj("BonusPanel", uiRoot);
		var resize = player.parentPanel.AddComponent<Resize>();
		resize.defScale = 1;
		resize.ScreeDefWeidht = 1280;
		player.ChackBtn = BonusButton("ChackBtn", "bonusChack");
		player.GhoustBtn = BonusButton("GhoustBtn", "bonusGhoust");
		player.FingerBtn = BonusButton("FingerBtn", "bonusFinger");

		// The tags checked, flower and pautina, match the tags FlowerPrefab and WebPrefab give
		// their roots. Flowers spawn every 15 and webs every 20.
		Spawner("FlowerSpawner", flower, "flower", 15);
		Spawner("WebSpawner", WebPrefab(), "pautina", 20);
		// Only the tutorial gets this marker at world 5, 3, tagged tutorObjectFlower, with the
		// flower prefab as its inst.
		if (tutor)
		{
			GameObject point = Obj("TutorFlower", null, 5, 3, 0);
			point.tag = "tutorObjectFlower";
			point.AddComponent<makeObjectTutor>().inst = flower;
		}
	}
}
