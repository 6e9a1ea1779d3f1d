/*
 * Checks the save files in each Play's folder: what a first start writes, what Restart reloads,
 * how unreadable files are handled, and when a coin is given. Tests write through the Data and
 * CheckSettings statics and read the same statics back after a restart. ShopTests checks that
 * coins arrive only after billing answers paid.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void FirstStartWritesDefaultSettingsAndLevelOne()
	{
		using var play = new Play();
		Assert.True(File.Exists(Path.Combine(play.save, "Settings.sv")));
		Assert.Equal(new[] { 1 }, Data.LevelsIPassed);
		Assert.Equal("english", CheckSettings.setting.language);
		Assert.True(CheckSettings.setting.sound);
		Assert.Equal(0, CheckSettings.setting.money);
	}

	[Fact]
	public void SettingsAndPassedLevelsComeBackAfterARestart()
	{
		using var play = new Play();
		CheckSettings.addMoney(12);
		// A win also gives a coin, so 12 + 1 = 13 is expected after the restart.
		Data.save(4, true);
		Data.musicOff = true;
		Home.startColor = 3;
		CheckSettings.saveSettings();
		play.Restart();
		Assert.Equal(13, CheckSettings.setting.money);
		Assert.Equal(new[] { 1, 4 }, Data.LevelsIPassed);
		Assert.True(Data.musicOff);
		Assert.Equal(3, Home.startColor);
	}

	[Fact]
	public void BrokenSaveFilesFallBackToDefaultsAndAreLetGo()
	{
		using var play = new Play();
		// Both files are overwritten with text that is not valid XML.
		File.WriteAllText(Path.Combine(play.save, "Settings.sv"), "<not settings");
		File.WriteAllText(Path.Combine(play.save, "SaveLVs.sv"), "<not levels");
		play.Restart();
		Assert.Equal("english", CheckSettings.setting.language);
		// The settings file has been rewritten with defaults, containing the root element again.
		Assert.Contains("<_settings", File.ReadAllText(Path.Combine(play.save, "Settings.sv")));
		Assert.Equal(new[] { 1 }, Data.LevelsIPassed);
		// Opening with FileShare.None fails if the game still holds a file open, so both files
		// must have been closed.
		foreach (string file in new[] { "Settings.sv", "SaveLVs.sv" })
			new FileStream(Path.Combine(play.save, file), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
	}

	[Fact]
	public void ACoinIsGivenOnlyTheFirstTimeALevelIsWon()
	{
		using var play = new Play();
		// Two wins of level 2 and a plain unlock of level 3 must add up to a single coin.
		Data.save(2, true);
		Data.save(2, true);
		Data.save(3, false);
		Assert.Equal(1, CheckSettings.setting.money);
	}
}

public class ShopTests
{
	[Fact]
	public void APackIsAddedOnlyWhenBillingPays()
	{
		using var play = new Play();
		play.Do("press Shop", "press Pack50");
		Assert.Equal(0, CheckSettings.setting.money);
		// The paid answer covers one purchase: the following Pack10 press adds nothing.
		Singletone<AndroidInAppPurchaseManager>.instance.answerPaid();
		play.Do("press Pack50");
		Assert.Equal(50, CheckSettings.setting.money);
		Assert.Equal("06-kn-5", Play.Find("Digit2").GetComponent<UISprite>().spriteName);
		play.Do("press Pack10");
		Assert.Equal(50, CheckSettings.setting.money);
	}
}
