using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game through the host, with its own save folder.</summary>
public sealed class Play : IDisposable
{
	public readonly string save = Path.Combine(Path.GetTempPath(), "flies-test-" + Guid.NewGuid().ToString("N"));

	public Play(int seed = 1) { Restart(seed); }

	/// <summary>Quits and starts the host again on the same save folder.</summary>
	public void Restart(int seed = 1)
	{
		// What a new process starts with.
		Data.LevelsIPassed = null;
		LoadMap.LoadLevelName = null;
		GuiInMap.pause = false;
		Host.Start(save, seed);
	}

	public string Do(params string[] commands)
	{
		string said = string.Concat(commands.Select(Host.Do));
		Assert.Empty(Engine.errors);
		Assert.DoesNotMatch("^(no button|nothing named|unknown)", said);
		return said;
	}

	/// <summary>From the start menu into level n (unlocked first), through the countdown.</summary>
	public void Level(int n, string waitAfter = "wait 4")
	{
		Data.save(n, false);
		Do("press Play", "press " + n, "press Play", waitAfter);
	}

	public static Home Heap(string name) { return Find(name).GetComponent<Home>(); }
	public static UnitModel[] Flies(int owner)
	{
		return Engine.Scene().Select(o => o.GetComponent<UnitModel>()).Where(u => u != null && u.myId == owner).ToArray();
	}

	public static GameObject Find(string name) { return Engine.Scene().First(o => o.name == name && o.activeInHierarchy); }
	public static bool Shown(string name) { return Engine.Scene().First(o => o.name == name).activeInHierarchy; }
	public static T One<T>() where T : class { return Engine.Scene().Select(o => o.GetComponent<T>()).First(c => c != null); }

	public void Dispose() { Directory.Delete(save, true); }
}
