/*
 * Checks level loading, breeding, sending flies, fights, camera movement, pause and the result
 * screens. Most tests use level 2, where Home_1 belongs to the player (Id 1), Home_2 to the AI (Id
 * 2), and Home_0 and Home_3 are neutral (Id 0). Tests drive the host with Play's command strings
 * and then read components, statics such as Time.timeScale and GuiInMap.pause, and the main
 * camera. Many checks depend on a wait being long enough for the game's own timers and speeds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Fetched on each use, so it follows the camera of whichever scene is loaded.
	/// </summary>
	static Camera Cam { get { return Camera.main; } }

	[Fact]
	public void ALevelLoadsItsMapCountsDownAndZooms()
	{
		using var play = new Play();
		// "wait 1.1" leaves the countdown still running, so the User panel is hidden; three
		// seconds later it and Pause are shown.
		play.Level(2, "wait 1.1");
		Assert.Equal("game", Engine.loadedLevel);
		Assert.NotNull(Play.Find("2(Clone)"));
		Assert.False(Play.Shown("User"));
		Assert.Equal(new[] { 0, 1, 2, 0 }, new[] { "Home_0", "Home_1", "Home_2", "Home_3" }.Select(h => Play.Heap(h).Id));
		Assert.Equal(18, Play.Heap("Home_0").maxCount);
		Assert.Equal(30, Play.Heap("Home_3").maxCount);
		Assert.Equal(15, Play.Flies(1).Length);
		Assert.Equal(2, Play.One<AI>().AiId);
		play.Do("wait 3");
		Assert.True(Play.Find("User").activeSelf);
		Assert.True(Play.Find("Pause").activeSelf);
		// After the countdown, the zoom is size 12. With a 16:9 screen the half-width is 12 * 16 /
		// 9 ≈ 21.33, so a left map edge at -30 gives x ≥ ≈ -8.67, with 0.01 of tolerance.
		Assert.Equal(12, Cam.orthographicSize);
		Assert.InRange(Cam.transform.position.x, -30 + 12f * 16 / 9 - 0.01f, 0);
		// One plane per owning team in both tested maps: two here and four on level 14. The last
		// plane spans the full 2 * 1280 width, and the first lies strictly inside it.
		var bar = Play.One<HelpBar>().planes;
		Assert.Equal(2, bar.Count);
		Assert.Equal(2 * 1280, bar[1].transform.localScale.x, 1);
		Assert.InRange(bar[0].transform.localScale.x, 1, 2 * 1280 - 1);
	}

	[Fact]
	public void HeapsBreedUpToTheirMaxCount()
	{
		using var play = new Play();
		play.Level(2);
		Home mine = Play.Heap("Home_1");
		// Fills the heap to one below maxCount. Breeding should then reach 30 within two seconds
		// and stay there.
		mine.makeUnits(mine.maxCount - 1 - mine.unitCount);
		play.Do("wait 2");
		Assert.Equal(30, mine.unitCount);
		play.Do("wait 2");
		Assert.Equal(30, mine.unitCount);
	}

	[Fact]
	public void AFlyHeadingStraightAtItsWanderPointKeepsFlying()
	{
		using var play = new Play();
		play.Level(2);
		UnitModel fly = Play.Flies(1).First(u => u.CurrentState == UnitModel.states.nearHome);
		fly.dirrectionObject.transform.rotation = Quaternion.identity;
		// pointNear is private, so reflection sets it 5 units straight up, in line with the
		// identity rotation; the fly already faces its target exactly.
		typeof(UnitModel).GetField("pointNear", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(fly, fly.transform.position + new Vector3(0, 5, 0));
		play.Do("wait 1");
		// The sum is NaN if either the position or the direction became NaN.
		Assert.False(float.IsNaN(fly.transform.position.x + fly.dirrectionObject.transform.up.x));
	}

	[Fact]
	public void TappingTwoHeapsSendsHalfAndTakesANeutralHeap()
	{
		using var play = new Play();
		play.Level(2);
		Home mine = Play.Heap("Home_1"), neutral = Play.Heap("Home_3");
		int had = mine.unitCount;
		play.Do("click Home_1", "click Home_3");
		// Half is rounded up: with 15 flies, (15 + 1) / 2 = 8 leave for Home_3.
		Assert.Equal((had + 1) / 2, Play.Flies(1).Count(u => u.currentHome == neutral));
		Assert.NotNull(Play.One<showGo>());
		play.Do("wait 8");
		Assert.Equal(1, neutral.Id);
		Assert.True(neutral.unitCount > 0);
	}

	[Fact]
	public void FliesFightFlyForFlyAndTakeAnEnemyHeap()
	{
		using var play = new Play();
		play.Level(2);
		Home ai = Play.Heap("Home_2");
		// Leaves two enemy flies; the 0.05-second wait lets the killed ones leave the scene before
		// the player's flies are counted.
		foreach (UnitModel u in Play.Flies(2).Skip(2)) u.myDeath();
		play.Do("wait 0.05");
		int mine = Play.Flies(1).Length;
		play.Do("click Home_1", "click Home_2", "wait 10");
		Assert.Equal(1, ai.Id);
		Assert.Empty(Play.Flies(2));
		// Fights are one for one, so the player loses about as many flies as the AI had left; ±2
		// allows for breeding during the wait.
		Assert.InRange(Play.Flies(1).Length, mine - 2, mine + 2);
		Assert.True(ai.unitCount > 0);
	}

	[Fact]
	public void TappingTheGroundSendsHalfOutAndBack()
	{
		using var play = new Play();
		play.Level(2);
		Home mine = Play.Heap("Home_1");
		// A ground point 6 units right of Home_1 and 3 units up, in screen pixels.
		Vector3 ground = Cam.WorldToScreenPoint(mine.transform.position + new Vector3(6, 3, 0));
		play.Do("click Home_1", "click " + (int)ground.x + " " + (int)ground.y);
		Assert.Equal((Play.Flies(1).Length + 1) / 2, Play.Flies(1).Count(u => u.CurrentState == UnitModel.states.freefly));
		play.Do("wait 8");
		Assert.Equal(0, Play.Flies(1).Count(u => u.CurrentState == UnitModel.states.freefly));
		// Once back, every player fly is counted in the heap again.
		Assert.Equal(Play.Flies(1).Length, mine.unitCount);
	}

	[Fact]
	public void TheAiSendsFliesOnItsOwn()
	{
		using var play = new Play();
		play.Level(2, "wait 20");
		Home ai = Play.Heap("Home_2");
		Assert.Contains(Play.Flies(2), u => u.currentHome != ai);
	}

	[Fact]
	public void DragAndScrollMoveTheCameraInsideTheMap()
	{
		using var play = new Play();
		play.Level(2);
		float x = Cam.transform.position.x;
		// A 300-pixel drag to the left moves the camera right. On a 720-pixel-tall screen at size
		// 12, 300 * 24 / 720 = 10 units.
		play.Do("drag 640 360 340 360");
		Assert.InRange(Cam.transform.position.x - x, 9.5f, 11);
		// Two long drags to the right would overshoot, so the camera must be clamped into the same
		// range as at load.
		play.Do("drag 340 360 1240 360", "drag 340 360 1240 360", "wait 1");
		Assert.InRange(Cam.transform.position.x, -30 + 12f * 16 / 9 - 0.01f, 0);
		play.Do("scroll 1", "wait 1.1");
		Assert.Equal(18, Cam.orthographicSize);
		// One more scroll out followed by one scroll in must bring the size back to 18.
		play.Do("scroll 1", "wait 1.1", "scroll -1", "wait 1.1");
		Assert.Equal(18, Cam.orthographicSize);
	}

	[Fact]
	public void ADragOffTheMapMovesTheCameraByTheScreenDelta()
	{
		using var play = new Play();
		play.Level(2);
		play.Do("scroll 1", "wait 1.1", "scroll 1", "wait 1.1");
		float y = Cam.transform.position.y;
		// The drag starts at x = 5, at the screen edge; a 40-pixel drag down still moves the
		// camera up by about one unit.
		play.Do("drag 5 340 5 300", "wait 1");
		Assert.InRange(Cam.transform.position.y - y, 0.9f, 1.3f);
	}

	[Fact]
	public void PauseResumeRestartAndBackToTheMenu()
	{
		using var play = new Play();
		play.Level(2);
		play.Do("press Pause", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new Vector3(0, 0, 0), Play.Find("PausePanel").transform.localPosition);
		play.Do("press Resume", "wait 1");
		Assert.Equal(1, Time.timeScale);
		// Escape is held for four frames through Input directly, unlike the single "key" command.
		Input.Key(KeyCode.Escape, true);
		Host.Run(4);
		Input.Key(KeyCode.Escape, false);
		Assert.True(GuiInMap.pause);
		play.Do("wait 1", "press PauseRestart");
		Assert.Equal(1, Time.timeScale);
		Assert.False(GuiInMap.pause);
		Assert.False(Play.Shown("Pause"));
		// Pause is hidden right after restart, so a wait through the countdown comes before Escape
		// brings it back.
		play.Do("wait 4", "key Escape", "wait 1", "press PauseMenu");
		Assert.Equal("mapStart", Engine.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AWinUnlocksTheNextLevelAndGivesACoinOnce()
	{
		using var play = new Play();
		play.Level(2);
		// Killing every enemy fly wins: the game freezes, level 3 is unlocked and one coin is
		// given.
		foreach (UnitModel u in Play.Flies(2)) u.myDeath();
		play.Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("win01", Play.Find("ResultSprite").GetComponent<UISprite>().spriteName);
		Assert.Contains(3, Data.LevelsIPassed);
		Assert.Equal(1, CheckSettings.setting.money);
		play.Do("press ResultSprite", "wait 4");
		Assert.Equal("3", LoadMap.LoadLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("game", Engine.loadedLevel);
		// Points the restart back at level 2 so that the same level is won a second time; the coin
		// count must stay at 1.
		LoadMap.LoadLevelName = "2";
		play.Do("key Escape", "wait 1", "press PauseRestart", "wait 4");
		foreach (UnitModel u in Play.Flies(2)) u.myDeath();
		play.Do("wait 1");
		Assert.Equal(1, CheckSettings.setting.money);
	}

	[Fact]
	public void LosingEveryFlyShowsTheLoseScreen()
	{
		using var play = new Play();
		play.Level(2);
		foreach (UnitModel u in Play.Flies(1)) u.myDeath();
		play.Do("wait 1");
		Assert.Equal("lose02", Play.Find("ResultSprite").GetComponent<UISprite>().spriteName);
		Assert.False(Play.Shown("User"));
		play.Do("press ResultSprite");
		// Tapping the lose result stays in the game scene, still frozen, until Restart is pressed.
		Assert.Equal("game", Engine.loadedLevel);
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain(3, Data.LevelsIPassed);
		play.Do("press Restart");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EveryAiHeapGetsItsOwnTeamAndAi()
	{
		using var play = new Play();
		LoadMap.LoadLevelName = "14";
		// Loads level 14 directly, skipping the menus. It has three AI heaps, five neutral heaps
		// and one player heap.
		Application.LoadLevel("game");
		play.Do("wait 1");
		Assert.Equal(new[] { 2, 3, 4 }, Engine.Scene().Select(o => o.GetComponent<AI>()).Where(a => a != null).Select(a => a.AiId).OrderBy(i => i));
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 2, 3, 4 }, Engine.Scene().Where(o => o.tag == "home").Select(o => o.GetComponent<Home>().Id).OrderBy(i => i));
		Assert.Equal(4, Play.One<HelpBar>().planes.Count);
	}
}
