/*
 * Checks the village and forest. It covers exits and the first-visit movie, hotspots with their
 * cursor and pickups, the gate chain, goals, the journal, the yellow fly, and per-profile
 * progress. Most steps go through player taps. Hover instead feeds raw touches, so the cursor can
 * be read without tapping. Progress checks read the profile-prefixed PlayerPrefs keys and the
 * objects shown after quitting and restarting.
 */
using UnityEngine;
using Xunit;

public class LocationTests
{
	static void EnterVillage()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 2");
	}

	static string Text(string name) { return Host.Find(name).GetComponent<TextMesh>().text; }

	/// <summary>A finger resting on the object: what the cursor then shows, or null. It leaves the object before it lifts, so there is no tap.</summary>
	static string Hover(string name)
	{
		// Value throws when the object has no screen point, so Hover needs an object that is on
		// screen.
		Vector3 p = Host.ScreenPoint(name).Value;
		Touch t = new Touch();
		t.fingerId = 99;
		t.position = p;
		// The finger begins and rests for two more frames, and the cursor is read while it is
		// still there.
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Stationary })
		{
			t.phase = phase;
			Input.FeedTouches(t);
			Host.Frames(1);
		}
		GameObject cursor = Host.Find("Cursor");
		string shown = cursor == null ? null : cursor.GetComponent<TextMesh>().text;
		t.position = new Vector2(1, 1);
		foreach (TouchPhase phase in new[] { TouchPhase.Moved, TouchPhase.Ended })
		{
			t.phase = phase;
			Input.FeedTouches(t);
			Host.Frames(1);
		}
		return shown;
	}

	[Fact]
	public void AnExitShowsItsNameThenTravelsPlayingTheMovieOnlyOnTheFirstVisit()
	{
		EnterVillage();
		Assert.True(Loading.game_active);
		Assert.Equal("Forest", Hover("ToForest"));
		// The cursor is gone once the finger has left.
		Assert.False(Player.Shows("Cursor"));
		// A first tap on an exit only shows the direction arrows; a second tap travels.
		Player.Do("tap ToForest");
		Assert.True(Player.Shows("DirArrows(Clone)") && Application.loadedLevel == Scenes.VILLAGE);
		Player.Do("tap ToForest", "wait 1");
		// The forest trip plays movies[1], and its subtitle is showing one second in.
		Assert.Equal(MoviePlayer.movies[1].subtitle_text, Text("MovieSubtitle"));
		Player.Do("wait 3");
		Assert.Equal(Scenes.FOREST, Application.loadedLevel);
		Player.Do("tap ToVillage", "tap ToVillage", "wait 1", "tap ToForest", "tap ToForest", "wait 1");
		// On the return visit the movie flag is off, and the forest is already loaded within a
		// second.
		Assert.False(AreaDummy.play_movie);
		Assert.Equal(Scenes.FOREST, Application.loadedLevel);
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void ATouchDuringAMovieReachesNothingAndTheHudIsThereAfterIt()
	{
		EnterVillage();
		// The cupboard tap falls during the movie and must not open its window.
		Player.Do("tap ToForest", "tap ToForest", "wait 1", "tap Cupboard");
		Assert.False(Player.Shows("CupboardWindow"));
		Player.Do("wait 3");
		Assert.True(Player.Shows("Gold") && Player.Shows("MenuButton"));
	}

	[Fact]
	public void AHotspotShowsTheCursorSparklesAndItsPickupsChangeTheGold()
	{
		EnterVillage();
		Assert.NotNull(Hover("Purse"));
		Assert.NotNull(Host.Find("Purse").transform.Find("AnimInteract(Clone)"));
		// The purse reveals a gold cache. Taking it raises the gold from the starting 10 to 30,
		// and the beggar then takes 10, leaving 20.
		Player.Do("tap Purse", "tap GoldCache");
		Assert.Equal("30", Text("Gold"));
		Assert.Equal(1, Gold.GetGoldCaches());
		Assert.False(Player.Shows("Purse"));
		Player.Do("tap Beggar");
		Assert.Equal("20", Text("Gold"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void TheGateChainLiftsTheBarThenCompletesTheGoalAndUnlocksAJournalPage()
	{
		EnterVillage();
		Assert.Equal(GameTexts.GetText(4, Scenes.GOAL_GATE, 100), Text("Goal(Clone)"));
		Player.Do("tap Gate", "wait 0.5");
		// Half a second in, the bar is still moving. Two seconds later the gate is open, its goal
		// is done, and the goal line shows the id-0 text.
		Assert.True(Player.Shows("GateBar") && !Host.Find("GateBar").GetComponent<MoveEvent>().Ended());
		Player.Do("wait 2");
		Assert.True(Player.Shows("GateOpen") && !Player.Shows("Gate"));
		Assert.True(GameStatics.IsActive(Scenes.GATE_OPEN));
		Assert.Equal(GameTexts.GetText(4, 0, 100), Text("Goal(Clone)"));
		// Completing the goal also unlocks the first journal page under the profile's key.
		Assert.True(PlayerPrefs.HasKey("RobinJournalBio0"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void TheGoalsButtonTogglesTheList()
	{
		EnterVillage();
		Assert.True(Player.Shows("Goal(Clone)"));
		Player.Do("tap Goals");
		Assert.False(Player.Shows("Goal(Clone)"));
		Player.Do("tap Goals");
		Assert.True(Player.Shows("Goal(Clone)"));
	}

	[Fact]
	public void TheJournalOpensWithItsUnlockedPagesAndCloses()
	{
		EnterVillage();
		Player.Do("tap Journal");
		Assert.True(Player.Shows("JournalClose") && !Player.Shows("The gatekeeper"));
		// The gate is opened to unlock its page, and tapping Diary opens the journal again.
		Player.Do("tap JournalClose", "tap Gate", "wait 3", "tap Diary");
		Assert.True(Player.Shows("The gatekeeper") && !Player.Shows("Will Scarlet"));
		Player.Do("tap JournalClose");
		Assert.False(Player.Shows("JournalClose"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void TheYellowFlyComesAndItsCatchAddsAHint()
	{
		EnterVillage();
		// The fly appears after 19 seconds in the village.
		Player.Do("wait 19");
		Assert.True(Player.Shows("YellowFly(Clone)"));
		Player.Do("tap YellowFly(Clone)");
		Assert.False(Player.Shows("YellowFly(Clone)"));
		// Quitting saves, so the hint count can be read from PlayerPrefs.
		Player.Do("quit");
		Assert.Equal(4, PlayerPrefs.GetInt("RobinHintCount"));
	}

	[Fact]
	public void QuittingAndChangingProfileKeepEachProfilesProgress()
	{
		EnterVillage();
		// Gold, gate, chest items and cupboard are all changed before the forest trip and the
		// restart.
		Player.Do("tap Purse", "tap Gate", "wait 3", "tap Chest", "tap NewItemPanel", "tap NewItemPanel", "tap Cupboard", "tap Lock", "wait 4");
		Player.Do("tap ToForest", "tap ToForest", "wait 5", "tap ToVillage", "tap ToVillage", "wait 2");
		Assert.True(Player.Shows("CupboardDone") && !Player.Shows("Cupboard") && !Player.Shows("Chest"));
		Player.Do("quit");
		Player.Restart();
		Player.Do("wait 4", "tap Play", "wait 2");
		Assert.Equal("20", Text("Gold"));
		Assert.True(Player.Shows("GateOpen") && !Player.Shows("Purse"));
		Assert.True(Player.Shows("CupboardDone") && !Player.Shows("Cupboard") && !Player.Shows("Chest"));
		Assert.Equal(2, HudManager.hud.GetItemQuantity(Scenes.ROPE));
		// A second profile starts fresh, with 10 gold and every hotspot in place.
		Player.Do("tap MenuButton", "tap QuitToMainMenu", "tap DialogYes", "wait 2",
			"tap Profiles", "tap New profile", "type Marian", "tap Done", "tap Play", "wait 2");
		Assert.Equal("10", Text("Gold"));
		Assert.True(Player.Shows("Purse") && Player.Shows("Gate") && Player.Shows("Chest") && Player.Shows("Cupboard"));
		Player.Do("tap MenuButton", "tap QuitToMainMenu", "tap DialogYes", "wait 2",
			"tap Profiles", "tap Robin", "tap HideProfiles", "tap Play", "wait 2");
		Assert.Equal("20", Text("Gold"));
		Assert.True(GameStatics.IsActive(Scenes.GATE_OPEN));
		Assert.Equal(0, Engine.errors);
	}
}
