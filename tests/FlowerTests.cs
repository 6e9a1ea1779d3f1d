/*
 * Checks flowers, the three bonuses and webs on level 2, then the tutorial, through the Play
 * harness. Each test starts a fresh host, drives it with command strings such as "click", "press"
 * and "wait", and then reads scene objects and static game state directly. Give puts a bonus
 * straight onto the player's list so that its button can be pressed without first capturing a
 * flower. TutorialTests watches the speech bubble frame by frame and records each new line, so the
 * whole spoken sequence can be compared at once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowerTests
{
	/// <summary>
	/// Searched again on each use, so it follows the User of whichever scene is currently loaded.
	/// </summary>
	static User Player { get { return Play.One<User>(); } }

	static void Give(User.bonus bonus)
	{
		Player.bonuses.Add(bonus);
		// ShowGui runs after the add so the bonus button is built from the updated list; the bonus
		// tests then press that button by name.
		Player.ShowGui();
	}

	[Fact]
	public void ATakenFlowerGrowsAndGivesABonus()
	{
		using var play = new Play();
		play.Level(2, "wait 19");
		// The flower carries a Home component tagged "home", so flies can be sent to it like to
		// any heap.
		Home flower = Play.Heap("Flower");
		Assert.Equal("home", flower.tag);
		// Capturing it makes its Id 1, the same owner id that Flies(1) uses for the player.
		play.Do("click Home_1", "click Flower", "wait 8");
		Assert.Equal(1, flower.Id);
		Assert.NotEqual("flower0", flower.renderer.material.name);
		// After 16 more seconds the flower compares equal to null, it has left one bonus and one
		// button, and every player fly has its home set back to Home_1.
		play.Do("wait 16");
		Assert.True(flower == null);
		Assert.Single(Player.bonuses);
		Assert.Single(Player.buttons);
		Assert.All(Play.Flies(1), u => Assert.Equal("Home_1", u.currentHome.name));
	}

	[Fact]
	public void WithBonusesOffNoFlowerGrows()
	{
		using var play = new Play();
		// Bonus is toggled before the level loads; webs still appear, which shows that enough time
		// passed for flowers to spawn had they been on.
		play.Do("press Settings", "press Bonus", "press Back");
		play.Level(2, "wait 21");
		Assert.DoesNotContain(Engine.Scene(), o => o.tag == "flower");
		Assert.Contains(Engine.Scene(), o => o.tag == "pautina");
	}

	[Fact]
	public void ChackGivesTheFliesTwoExtraLivesForFourSeconds()
	{
		using var play = new Play();
		play.Level(2);
		Give(User.bonus.chack);
		// Pressing the button uses up the bonus: the list empties and every button slot becomes
		// null.
		play.Do("press ChackBtn");
		Assert.Empty(Player.bonuses);
		Assert.True(Player.buttons.All(b => b == null));
		Assert.All(Play.Flies(1), u => Assert.True(u.lives == 2 && u.chackTimer > 3.9f));
		// Forces a fight by hand: the player's fly is put in fight state on top of an enemy, with
		// heapfly as the state it came from.
		UnitModel mine = Play.Flies(1)[0], enemy = Play.Flies(2)[0];
		mine.CurrentState = UnitModel.states.fight;
		mine.lastState = UnitModel.states.heapfly;
		mine.myAim = enemy.gameObject;
		mine.transform.position = enemy.transform.position;
		// One fight frame later the fly survives with a single life left and returns to the state
		// it came from, instead of dying.
		play.Do("wait 0.05");
		Assert.True(mine != null);
		Assert.Equal(1, mine.lives);
		Assert.Equal(UnitModel.states.heapfly, mine.CurrentState);
	}

	[Fact]
	public void GhoustSpeedsTheFliesThroughOthersForFourSeconds()
	{
		using var play = new Play();
		play.Level(2);
		Give(User.bonus.ghoust);
		play.Do("press GhoustBtn");
		Assert.All(Play.Flies(1), u => Assert.True(u.speed == 3 * u.normalSpeed && u.noCollision));
		// 4.1 seconds is just past the four-second span, so speed and collisions must be back to
		// normal.
		play.Do("wait 4.1");
		Assert.All(Play.Flies(1), u => Assert.True(u.speed == u.normalSpeed && !u.noCollision));
	}

	[Fact]
	public void FingerKillsTappedEnemyFliesForFourSeconds()
	{
		using var play = new Play();
		play.Level(2);
		Give(User.bonus.finger);
		play.Do("press FingerBtn");
		// An enemy that is not fighting is chosen so that its disappearance can only come from the
		// tap.
		UnitModel enemy = Play.Flies(2).First(u => u.CurrentState != UnitModel.states.fight);
		// The click command takes whole pixel coordinates, so the screen point is truncated.
		Vector3 at = Host.ScreenOf(enemy.gameObject);
		play.Do("click " + (int)at.x + " " + (int)at.y);
		Assert.True(enemy == null);
		// Once four seconds have passed, the effect is over and tapping another enemy leaves it
		// alive.
		play.Do("wait 4");
		enemy = Play.Flies(2).First();
		at = Host.ScreenOf(enemy.gameObject);
		play.Do("click " + (int)at.x + " " + (int)at.y);
		Assert.True(enemy != null);
	}

	[Fact]
	public void AWebHoldsFliesAndLetsThemGo()
	{
		using var play = new Play();
		play.Level(2, "wait 15");
		GameObject web = null;
		// Polls for a web for up to 400 frames; the loop increment runs one frame after each
		// failed search.
		for (int i = 0; i < 400 && web == null; i++, Host.Run(1)) web = Engine.Scene().FirstOrDefault(o => o.tag == "pautina");
		// The web is moved to the midpoint between the two heaps so that flies sent from Home_1 to
		// Home_0 cross it.
		web.transform.position = (Play.Heap("Home_1").transform.position + Play.Heap("Home_0").transform.position) / 2;
		play.Do("click Home_1", "click Home_0", "wait 4");
		Pautina pautina = web.GetComponent<Pautina>();
		List<UnitModel> held = pautina.units.Select(u => u.GetComponent<UnitModel>()).ToList();
		Assert.NotEmpty(held);
		Assert.All(held, u => Assert.True(u.inPaut && u.speed == 0));
		held[0].myDeath();
		// The wait is taken from the web's own fields, ending 0.1 seconds after timerOut minus
		// outSpeed; InvariantCulture keeps a point as the decimal separator in the command.
		play.Do("wait " + (pautina.timerOut - pautina.outSpeed + 0.1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		// Flies destroyed in the meantime compare equal to null and are skipped.
		Assert.All(held.Where(u => u != null), u => Assert.True(!u.inPaut && u.speed == u.normalSpeed));
		play.Do("wait 1");
		Assert.True(web == null);
	}
}

public class TutorialTests
{
	static string Said()
	{
		GameObject bubble = Engine.Scene().FirstOrDefault(o => o.name == "SpeachTutor(Clone)" && o.activeInHierarchy);
		// Null when no bubble is active; otherwise the text of the first UILabel under the bubble.
		return bubble == null ? null : bubble.GetComponentInChildren<UILabel>().text;
	}

	/// <summary>Runs frames until the tutorial says this, noting every new line it says.</summary>
	static void Until(string line, List<string> said)
	{
		// At most 40 * 30 = 1200 frames. A line is added only when it differs from the last one
		// recorded, so a bubble that stays up for many frames counts once.
		for (int i = 0; i < 40 * 30 && said.LastOrDefault() != line; i++)
		{
			Host.Run(1);
			string now = Said();
			if (now != null && now != said.LastOrDefault()) said.Add(now);
		}
		// If the target line never came, this fails and shows the last line that was heard.
		Assert.Equal(line, said.Last());
	}

	[Fact]
	public void TheTutorialGoesFromTheGreetingToGoodLuckOnThePlayersTaps()
	{
		using var play = new Play();
		// Level 1 loads the "Tutor" scene rather than "game".
		play.Do("press Play", "press 1", "press Play");
		Assert.Equal("Tutor", Engine.loadedLevel);
		Assert.False(Play.Shown("Home_0"));
		var said = new List<string>();
		Until("Touch our heap!", said);
		play.Do("click Home_1");
		Until("Now touch somewere", said);
		// A ground point 6 units left of Home_1 and 4 units below it, converted to screen pixels.
		Vector3 ground = Camera.main.WorldToScreenPoint(Play.Heap("Home_1").transform.position + new Vector3(-6, -4, 0));
		play.Do("click " + (int)ground.x + " " + (int)ground.y);
		Until("Now find a Rabish Heap", said);
		Assert.True(Play.Shown("Home_0"));
		Until("Send us to it!", said);
		play.Do("click Home_1", "click Home_0");
		Until("Flower near us!!!", said);
		Assert.NotNull(Play.Find("Flower(Clone)"));
		Until("Good Luck!", said);
		// Comparing the full list also catches lines that were skipped or said out of order
		// between the checked steps.
		Assert.Equal(new[] { "Hi, this is game tutorial!", "Touch our heap!", "Good!", "Now touch somewere", "Half flies go away",
			"Now find a Rabish Heap", "Send us to it!", "Well Done!", "Here us 30", "Here us 18", "But we born quicker",
			"Flower near us!!!", "Capture it!", "And get 1 of 3 bonus", "1.Chack power of 3", "2.Ghost speed", "3.Finger killer",
			"Now we nead to fight!", "Drag map to find enemy", "Send units to enemy heap", "Remember, fly for fly!", "Good Luck!" }, said);
	}

	[Fact]
	public void TheTutorialSpeaksRussianWhenTheLanguageIsRussian()
	{
		using var play = new Play();
		// Starting from the default english setting, a single Language press switches the tutorial
		// to Russian.
		play.Do("press Settings", "press Language", "press Back", "press Play", "press 1", "press Play");
		var said = new List<string>();
		Until("Приветствуем в обучении", said);
	}
}
