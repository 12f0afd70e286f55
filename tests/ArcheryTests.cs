/*
 * Drives the archery contests end to end through the scripted player. Each test starts from a
 * fresh install with a chosen purse, names the hero and walks into the village, then into a
 * contest field. It shoots by holding a finger on the shown target, then checks the texts and
 * marks on screen, the loaded level, the gold and the saved keys.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class ArcheryTests
{
	static void EnterVillage(int gold)
	{
		Player.NewInstall();
		// The gold is written to saved preferences before the scripted start, so the village opens
		// with that purse, which the tests then read back through Gold.GetGold.
		PlayerPrefs.SetInt("RobinGold", 1);
		PlayerPrefs.SetInt("RobinGoldValue", gold);
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 1");
	}

	static void EnterField(string contest, int gold = 10)
	{
		EnterVillage(gold);
		Player.Do("tap " + contest, "wait 3");
	}

	/// <summary>
	/// Holds the finger on the shown target below its bullseye, so the crosshair is on it, or on
	/// its middle, so the crosshair is on the ring above the bullseye, and lets go.
	/// </summary>
	static void Shoot(bool bullseye)
	{
		// Waits up to ten one-second steps for a bullseye to be shown, so the shot is not aimed
		// before a target is on screen.
		for (int i = 0; i < 10 && !Player.Shows("Bullseye"); i++) Player.Do("wait 1");
		Vector3 p = Host.ScreenPoint("Bullseye").Value;
		// Invariant culture keeps a decimal point in the command text. For a bullseye shot, the
		// hold is archery_offset.y lower than the bullseye itself.
		Player.Do(string.Format(CultureInfo.InvariantCulture, "hold {0},{1} 0.3", p.x, p.y - (bullseye ? Arrow.archery_offset.y : 0)), "wait 3.5");
	}

	static string Text(int idx) { return GameTexts.GetText(0, idx, 35); }

	static string Shown(string name) { return Host.Find(name).GetComponent<TextMesh>().text; }

	[Fact]
	public void EnteringAContestGoesToTheFieldAndPracticeWithoutGoldShowsItsMessage()
	{
		EnterVillage(10);
		Player.Do("tap Practice", "wait 1");
		Assert.Equal(Scenes.VILLAGE, Application.loadedLevel);
		Assert.True(Player.Shows(GameTexts.GetText(1, 63, 30)));
		Assert.Equal(10, Gold.GetGold());
		Player.Do("tap Contest2", "wait 1");
		Assert.Equal(Scenes.ARCHERY, Application.loadedLevel);
		Assert.Equal(1, ArcheryCompetition.current_competition);
	}

	[Fact]
	public void TheFieldStartsWithTheBowSelectedAndTheFirstTarget()
	{
		EnterField("Contest1");
		Assert.True(ArcheryMode.archery_mode.gameObject.active);
		Assert.True(Player.Shows("StillTarget/Bullseye") && Player.Shows(Text(64)) && Shown("Arrows") == "0/10");
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void ABullseyeAndARingHitAreScoredAndShown()
	{
		EnterField("Contest1");
		// A hold away from the target must not use up an arrow.
		Player.Do("hold 700,100 0.3", "wait 2");
		Assert.True(Shown("Arrows") == "0/10");
		Shoot(true);
		Assert.True(Player.Shows(Text(208)) && Player.Shows("BullseyeMark1") && Shown("Arrows") == "1/10");
		Shoot(false);
		Assert.True(Player.Shows("HitMark2") && Shown("Arrows") == "2/10");
	}

	[Fact]
	public void TenArrowsShowTheResultsAndLeavingPaysTheGoldAndKeepsTheFlag()
	{
		EnterField("Contest1");
		// Three bullseyes followed by seven ring hits.
		for (int i = 0; i < 10; i++) Shoot(i < 3);
		Assert.True(Player.Shows("Result1") && Player.Shows("100 " + Text(218)) && Shown("Rival2Score") == "7/10" && Player.Shows(Text(216)));
		Assert.True(PlayerPrefs.HasKey("RobinArcheryCup0"));
		Player.Do("tap Leave", "tap DialogNo");
		Assert.Equal(Scenes.ARCHERY, Application.loadedLevel);
		Player.Do("tap Leave", "tap DialogYes", "wait 1");
		Assert.Equal(Scenes.VILLAGE, Application.loadedLevel);
		// Starting gold 10, plus the 100 shown in the results, plus 30 more gives 140, the same
		// total saved under RobinGoldValue.
		Assert.Equal(10 + 100 + 30, Gold.GetGold());
		Assert.True(GameStatics.IsActive(18));
		Assert.Equal(140, PlayerPrefs.GetInt("RobinGoldValue"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void LeavingALaterContestLeavesTheVillagesStoryAlone()
	{
		EnterField("Contest5");
		Player.Do("tap Leave", "tap DialogYes", "wait 1", "tap Purse");
		Assert.True(GameStatics.IsActive(22));
		Assert.Equal(20, Gold.GetGold());
	}

	[Fact]
	public void RestartAsksAndStartsTheRoundAgainFromZero()
	{
		EnterField("Contest1");
		Shoot(true);
		Player.Do("tap Restart", "tap DialogYes", "wait 4");
		Assert.True(Shown("Arrows") == "0/10" && !Player.Shows("BullseyeMark1"));
		Shoot(true);
		Assert.True(Shown("Arrows") == "1/10" && Player.Shows("BullseyeMark1"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void LeaveArcheryStopsAiming()
	{
		EnterField("Contest1");
		Player.Do("tap LeaveArchery", "wait 1");
		Assert.False(ArcheryMode.archery_mode.gameObject.active);
		Shoot(true);
		Assert.True(Shown("Arrows") == "0/10");
	}

	[Fact]
	public void PracticeCostsTwentyGoldAndPaysTenABullseyeWhenItEnds()
	{
		EnterField("Practice", 30);
		// Entering practice with 30 leaves 10, so it costs 20. Four bullseyes then bring the purse
		// to 10 + 40 = 50 once the round ends and the village loads.
		Assert.Equal(10, Gold.GetGold());
		for (int i = 0; i < 10; i++) Shoot(i < 4);
		Player.Do("wait 3");
		Assert.Equal(Scenes.VILLAGE, Application.loadedLevel);
		Assert.Equal(10 + 40, Gold.GetGold());
		Assert.Equal(0, Engine.errors);
	}
}
