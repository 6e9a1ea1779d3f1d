/*
 * Runs the game without a window. Main reads --save and --seed, Start builds the first scene, and
 * then each input line becomes a command. Commands turn into Input calls, each followed by one or
 * more frames through Run, and Look reads the resulting scene back as text lines. The engine state
 * lives in Engine, and Scenes.uiRoot and Scenes.uiCamera are set by whichever scene was built
 * last. Press, click and look read that state to find objects and their screen positions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part here: starts the game at mapStart, runs the frames (40 a second), takes
/// typed commands as a person's taps and keys, and prints what the screen shows as text.
/// </summary>
public static class Host
{
	/// <summary>
	/// Forty frames a second, so "wait 1" steps 40 frames.
	/// </summary>
	public const float Frame = 1f / 40;

	public static int Main(string[] args)
	{
		string save = "save";
		int seed = 1;
		// Options are read in pairs: an unknown flag is skipped with its value, and a trailing
		// unpaired argument is ignored.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--save") save = args[i + 1];
			else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		}
		Start(save, seed);
		Console.WriteLine("scene " + Engine.loadedLevel + " (commands: wait S, press NAME, click X Y, click NAME, drag X1 Y1 X2 Y2, scroll N, key Escape, look)");
		string line;
		// Blank lines and lines starting with # are skipped without being echoed; the loop ends at
		// end of input or once the game sets Engine.quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Console.Write(Do(line));
		}
		if (Engine.quit) Console.WriteLine("the game quit");
		return 0;
	}

	/// <summary>A fresh start of the game with this save folder and random seed.</summary>
	public static void Start(string save, int seed)
	{
		// The save folder is created if needed and its full path becomes persistentDataPath. The
		// seed is set before Reset and the first load, so one seed gives one random sequence from
		// the start. The final Run(1) lets mapStart start before any command runs.
		Directory.CreateDirectory(save);
		Application.persistentDataPath = System.IO.Path.GetFullPath(save);
		UnityEngine.Random.seed = seed;
		Engine.Reset();
		Engine.sceneBuilder = Scenes.Build;
		Engine.LoadLevel("mapStart");
		Run(1);
	}

	/// <summary>Runs frames; a scene loaded by the last one gets one frame more, so it has started.</summary>
	public static void Run(int frames)
	{
		for (int i = 0; i < frames && !Engine.quit; i++)
		{
			// Engine.loads is compared across the step, so a frame that loaded a scene gets one
			// extra step, but only on the last frame of the run. For example, Run(1) on a frame
			// that calls LoadLevel steps twice.
			int loads = Engine.loads;
			Engine.Step(Frame);
			if (i == frames - 1 && loads != Engine.loads) Engine.Step(Frame);
		}
	}

	/// <summary>One command; returns what it prints.</summary>
	public static string Do(string line)
	{
		// a[0] is the command word, and rest is everything after it, so a name with spaces stays
		// whole.
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Trim().Substring(a[0].Length).Trim();
		switch (a[0])
		{
			// Seconds are rounded to whole frames: wait 0.5 gives 20 frames, and wait 0.01 gives
			// 0.4, which rounds to 0 frames.
			case "wait": Run((int)Math.Round(Num(a[1]) / Frame)); return "";
			case "press": return Press(rest);
			case "click":
				// Two numeric arguments mean pixel coordinates, as in "click 640 360". Otherwise
				// rest names an active object, and its screen point from Where is tapped even when
				// it is off screen, unlike with press.
				Vector3? at = a.Length == 3 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
					? new Vector3(x, Num(a[2]), 0) : Where(rest);
				if (at == null) return "nothing named " + rest + " is shown\n";
				Tap(at.Value);
				return "";
			case "drag": Drag(new Vector3(Num(a[1]), Num(a[2]), 0), new Vector3(Num(a[3]), Num(a[4]), 0)); return "";
			case "scroll": Input.Scroll(Num(a[1])); Run(1); return "";
			case "key":
				// Key names are KeyCode names such as Escape; the key is held for one frame and
				// released on the next.
				if (!Enum.TryParse(a[1], out KeyCode key)) return "no key " + a[1] + "\n";
				Input.Key(key, true); Run(1); Input.Key(key, false); Run(1);
				return "";
			case "look": return Look();
			default: return "unknown command " + a[0] + "\n";
		}
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Tap(Vector3 at)
	{
		// Down and up each get their own frame, so the game sees a press and a release separately.
		Input.Mouse(at, true); Run(1);
		Input.Mouse(at, false); Run(1);
	}

	/// <summary>Down at one point, moves in steps of at most 30 pixels a frame, up at the other.</summary>
	public static void Drag(Vector3 from, Vector3 to)
	{
		Input.Mouse(from, true); Run(1);
		// The step count is the distance over 30, rounded up and at least 1. A 100 pixel drag
		// gives 4 steps of 25 pixels, so 6 frames in all.
		int steps = Math.Max(1, (int)Math.Ceiling(Vector3.Distance(from, to) / 30));
		for (int i = 1; i <= steps; i++) { Input.Mouse(from + (to - from) * ((float)i / steps), true); Run(1); }
		Input.Mouse(to, false); Run(1);
	}

	/// <summary>
	/// Also matches instantiated copies, which carry the "(Clone)" suffix.
	/// </summary>
	static bool Named(GameObject o, string name) { return o.name == name || o.name == name + "(Clone)"; }

	/// <summary>Taps the UI button NAME shown on screen: its enabled button messages are sent, then one frame.</summary>
	public static string Press(string name)
	{
		// Picks the first object in scene order that matches the name, is active and on screen,
		// and has a button message on itself or a child.
		GameObject button = Engine.Scene().FirstOrDefault(o => Named(o, name) && o.activeInHierarchy && OnScreen(o)
			&& o.GetComponentsInChildren<UIButtonMessage>().Count > 0);
		if (button == null) return "no button " + name + " on screen\n";
		foreach (Component c in button.GetComponentsInChildren<UIButtonMessage>())
		{
			var m = (UIButtonMessage)c;
			// Only enabled messages on the found object itself are sent; messages on its children,
			// or disabled ones, are skipped.
			if (m.gameObject == button && m.enabled) m.Send();
		}
		Run(1);
		return "";
	}

	static bool UnderUI(GameObject o) { return Scenes.uiRoot != null && o.transform.root == Scenes.uiRoot.transform; }

	/// <summary>Where the object is shown, in pixels: through the UI camera or the main camera.</summary>
	public static Vector3 ScreenOf(GameObject o)
	{
		Camera cam = UnderUI(o) ? Scenes.uiCamera : Camera.main;
		// With no camera, -1, -1 is returned, which OnScreen counts as off screen.
		return cam == null ? new Vector3(-1, -1, 0) : cam.WorldToScreenPoint(o.transform.position);
	}
	static bool OnScreen(GameObject o)
	{
		Vector3 p = ScreenOf(o);
		// The screen edges count as on screen.
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}
	static Vector3? Where(string name)
	{
		GameObject o = Engine.Scene().FirstOrDefault(g => Named(g, name) && g.activeInHierarchy);
		return o == null ? (Vector3?)null : ScreenOf(o);
	}

	static string Path(GameObject o)
	{
		string path = o.name;
		// The walk stops at the UI root, so UI paths begin below "UI Root", while world objects
		// show their full parent chain.
		for (Transform t = o.transform.parent; t != null && t.gameObject != Scenes.uiRoot; t = t.parent) path = t.name + "/" + path;
		return path;
	}
	static string At(GameObject o)
	{
		Vector3 p = ScreenOf(o);
		// Positions are whole pixels after " @"; the grouping in Look cuts values at that marker.
		return string.Format(CultureInfo.InvariantCulture, " @{0:F0},{1:F0}", p.x, p.y);
	}

	/// <summary>What the screen shows, one line each.</summary>
	public static string Look()
	{
		var s = new StringBuilder();
		string passed = Data.LevelsIPassed == null ? "" : string.Join(",", Data.LevelsIPassed);
		s.AppendFormat(CultureInfo.InvariantCulture, "scene {0}  timeScale {1}  coins {2}  passed {3}\n", Engine.loadedLevel, Time.timeScale, CheckSettings.setting.money, passed);
		Camera main = Camera.main;
		if (main != null)
			s.AppendFormat(CultureInfo.InvariantCulture, "camera {0:F1},{1:F1} size {2:F1}\n", main.transform.position.x, main.transform.position.y, main.orthographicSize);
		List<GameObject> scene = Engine.Scene().Where(o => o.activeInHierarchy).ToList();
		var shown = new List<(string key, string value)>();
		foreach (GameObject o in scene)
		{
			UISprite sprite = o.GetComponent<UISprite>();
			// Only enabled sprites and labels whose objects are on screen are listed, keyed by
			// kind and path.
			if (sprite != null && sprite.enabled && OnScreen(o)) shown.Add(("sprite " + Path(o), " = " + sprite.spriteName + At(o)));
			UILabel label = o.GetComponent<UILabel>();
			if (label != null && label.enabled && OnScreen(o)) shown.Add(("label " + Path(o), " \"" + label.text + "\"" + At(o)));
		}
		// Many alike (the 72-button grid) take one line.
		foreach (var alike in shown.GroupBy(e => e.key))
		{
			// Five or more lines with one key become one line of bare values. A value such as " =
			// level-button @10,20" is cut before " @", and the spaces, '=' and quotes are trimmed
			// off, leaving level-button.
			if (alike.Count() < 5) foreach (var e in alike) s.Append(e.key + e.value + "\n");
			else s.Append(alike.Key + " x" + alike.Count() + ": " + string.Join(",", alike.Select(e => e.value.Substring(0, e.value.IndexOf(" @")).Trim(' ', '=', '"'))) + "\n");
		}
		// GUI label entries that start with two double quotes are left out.
		foreach (string g in Engine.guiLabels.Where(g => !g.StartsWith("\"\""))) s.Append("gui " + g + "\n");
		foreach (GameObject o in scene)
		{
			Home home = o.GetComponent<Home>();
			// Disabled Home components are skipped. The settings scene is skipped too, because its
			// preview heaps carry enabled Home components.
			if (home == null || !home.enabled || Engine.loadedLevel == "settings") continue;
			// A flower whose object is tagged home prints its material name, and otherwise prints
			// "appearing"; a heap prints its capacity after its unit count.
			s.Append((home.iAmFlower ? "flower " : "heap ") + o.name + " owner " + home.Id + " units " + home.unitCount
				+ (home.iAmFlower ? (o.tag == "home" ? " " + o.renderer.material?.name : " appearing") : " of " + home.maxCount) + At(o) + "\n");
		}
		foreach (var team in scene.Select(o => o.GetComponent<UnitModel>()).Where(u => u != null).GroupBy(u => u.myId).OrderBy(g => g.Key))
		{
			s.Append("flies owner " + team.Key + ": " + team.Count() + " at");
			// For each owner id, in ascending order, up to six positions are printed, on-screen
			// flies first.
			foreach (UnitModel u in team.OrderBy(u => OnScreen(u.gameObject) ? 0 : 1).Take(6)) s.Append(At(u.gameObject));
			s.Append("\n");
		}
		foreach (GameObject o in scene.Where(o => o.GetComponent<showGo>() != null)) s.Append("fog flying" + At(o) + "\n");
		HelpBar bar = scene.Select(o => o.GetComponent<HelpBar>()).FirstOrDefault(b => b != null);
		if (bar != null && bar.planes != null && bar.planes.Count > 0)
			s.Append("power bar: " + string.Join(" ", bar.planes.Select(p => p.renderer.material.name + " " + p.transform.localScale.x.ToString("F0", CultureInfo.InvariantCulture))) + "\n");
		foreach (GameObject o in scene.Where(o => o.tag == "pautina" && o.GetComponent<Pautina>() != null))
			s.Append("web holding " + o.GetComponent<Pautina>().units.Count(u => u != null && u.GetComponent<UnitModel>().inPaut) + " flies" + At(o) + "\n");
		User user = scene.Select(o => o.GetComponent<User>()).FirstOrDefault(u => u != null);
		if (user != null && user.bonuses != null)
			s.Append("bonus buttons: " + string.Join(" ", user.buttons.Where(b => b != null).Select(b => b.name)) + "\n");
		SettingButtons settings = scene.Select(o => o.GetComponent<SettingButtons>()).FirstOrDefault(b => b != null);
		if (settings != null)
			s.Append("preview flies " + string.Join(" ", settings.obj.Select(o => o.renderer.material?.name))
				+ "  heaps " + string.Join(" ", settings.homes.Select(o => o.renderer.material?.name)) + "\n");
		return s.ToString();
	}
}
