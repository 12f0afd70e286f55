/*
 * Plays each village minigame window by dragging and tapping its parts, then checks positions,
 * turns and completion. Open starts a new install and taps a hotspot to open its window. At and
 * Turn read the local position and the z angle. Closes waits out the closing, then requires the
 * window to be gone, the hotspot's Done object to be shown and no engine errors. Tests whose
 * window needs items first collect them inline.
 */
using UnityEngine;
using Xunit;

public class MinigameTests
{
	static void Open(string hotspot)
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 2", "tap " + hotspot, "wait 1");
	}

	static Vector3 At(string name) { return Host.Find(name).transform.localPosition; }
	static float Turn(string name) { return Host.Find(name).transform.localEulerAngles.z; }

	/// <summary>The window has closed and run its action.</summary>
	static void Closes(string hotspot)
	{
		Player.Do("wait 3");
		Assert.False(Player.Shows(hotspot + "Window"));
		Assert.True(Player.Shows(hotspot + "Done"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void GearsTurnWhenLinkedAndAllInPlaceSolveTheClock()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 2", "tap Sack");
		// The four pop-ups from the sack are tapped away before the clock opens.
		Player.Do("tap NewItemPanel", "tap NewItemPanel", "tap NewItemPanel", "tap NewItemPanel", "tap Clock", "wait 1");
		Player.Do("drag LargeGear SmallPlace", "wait 1");
		// On the wrong place the gear sits at (25,0,-1) and does not turn.
		Assert.Equal(new Vector3(25, 0, -1), At("LargeGear"));
		Assert.Equal(0, Turn("LargeGear"));
		// The hint of a taken place hides, so the coin can't go on it.
		Assert.False(Player.Shows("GearHint"));
		Player.Do("tap LargeGear", "tap LargePlace", "wait 1");
		Assert.Equal(new Vector3(-35, 0, -1), At("LargeGear"));
		// On its own place the gear moves to (-35,0,-1) and turns.
		Assert.NotEqual(0, Turn("LargeGear"));
		// The coin, dropped on the freed hint, sets the small gear in and is used up.
		Player.Do("drag Coin GearHint", "wait 1");
		Assert.Equal(new Vector3(25, 0, -1), At("SmallGear"));
		Assert.False(HudManager.HasItem(Scenes.COIN));
		float large = Turn("LargeGear"), small = Turn("SmallGear");
		Player.Do("wait 0.5");
		// Once linked, the large gear's angle rises and the small one's falls, so the two turn in
		// opposite directions.
		Assert.True(Turn("LargeGear") > large && Turn("SmallGear") < small);
		Closes("Clock");
	}

	[Fact]
	public void RopesBringPlanksToTheBarAndEachInItsGapSolvesTheHouse()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 2", "tap Chest");
		Player.Do("tap NewItemPanel", "tap NewItemPanel", "tap House", "wait 1");
		Assert.False(Player.Shows("Plank1Bar"));
		// The rope brings both planks to the bar and is used up.
		Player.Do("drag Rope Wall", "wait 1");
		Assert.True(Player.Shows("Plank1Bar") && Player.Shows("Plank2Bar"));
		Assert.False(HudManager.HasItem(Scenes.ROPE));
		// A plank tapped onto the wrong gap still goes there and leaves the bar.
		Player.Do("tap Plank1Bar", "tap Gap2", "wait 1");
		Assert.Equal(new Vector3(40, 30, -6), At("Plank1"));
		Assert.False(Player.Shows("Plank1Bar"));
		Player.Do("drag Plank1 Gap1", "drag Plank2Bar Gap2", "wait 1");
		// With each plank in its own gap, at x -40 and 40, the house is solved.
		Assert.Equal(new Vector3(-40, 30, -6), At("Plank1"));
		Assert.Equal(new Vector3(40, 30, -6), At("Plank2"));
		Closes("House");
	}

	[Fact]
	public void AnItemTakenOffItsSpotNoLongerCountsAsPlaced()
	{
		Open("Shelf");
		Player.Do("drag Jug CupSpot", "wait 1");
		Assert.Equal(new Vector3(40, 30, -5), At("Jug"));
		// The jug is tapped onto its own spot and then dragged off to the closeup, which sends it
		// back to its start at (-60,-40,-5).
		Player.Do("tap Jug", "tap JugSpot", "drag Jug Closeup", "wait 1");
		Assert.Equal(new Vector3(-60, -40, -5), At("Jug"));
		Player.Do("drag Cup CupSpot", "wait 3");
		// With the jug off its spot, the cup alone does not solve the shelf.
		Assert.True(Player.Shows("ShelfWindow"));
		Player.Do("drag Jug JugSpot", "wait 1");
		Assert.Equal(new Vector3(-40, 30, -5), At("Jug"));
		Closes("Shelf");
	}

	[Fact]
	public void BlocksStopAtEachOtherAndSnapHome()
	{
		Open("Sliding");
		// The window sets the zoom camera's y to 10.
		Assert.Equal(10, At("ZoomCamera").y);
		Player.Do("drag Bolt RightEnd", "wait 1");
		// The bar blocks the bolt, which stops between x -60 and -30 and does not count as home.
		Assert.InRange(At("Bolt").x, -60, -30);
		Assert.False(Player.Shows("BoltHome"));
		Player.Do("drag Bar TopEnd", "drag Bolt RightEnd", "wait 1");
		// With the bar moved up, the bolt reaches its end at x 50.
		Assert.Equal(new Vector3(0, 40, -5), At("Bar"));
		Assert.Equal(new Vector3(50, 0, -5), At("Bolt"));
		Closes("Sliding");
	}

	[Fact]
	public void SkippedBlocksCompleteTheWindow()
	{
		Open("Sliding");
		Player.Do("tap skip_minigame(Clone)");
		Closes("Sliding");
	}

	[Fact]
	public void TheLeverSwingsBackUntilEveryDialIsRightAndKeepsTheVillageLockedWhileTheWindowCloses()
	{
		Open("Dials");
		float start = Turn("Dial1");
		Player.Do("tap Dial1", "wait 0.5");
		// Each tap turns a dial by 45 degrees, wrapping at 360.
		Assert.Equal((start + 45) % 360, Turn("Dial1"), 1);
		// If the dial landed on 0 it is tapped once more, so the lever first meets a wrong
		// setting.
		if (Mathf.Abs(Turn("Dial1")) < 1) Player.Do("tap Dial1", "wait 0.5");
		Player.Do("tap Lever", "wait 4");
		// Wrong dials send the lever arm back to 0 and keep the window open.
		Assert.Equal(0, Turn("LeverArm"));
		Assert.True(Player.Shows("DialsWindow"));
		for (int d = 1; d <= 2; d++)
			while (Mathf.Abs(Turn("Dial" + d) - (d - 1) * 180) > 1) Player.Do("tap Dial" + d, "wait 0.5");
		Player.Do("tap Lever", "wait 1.5");
		Assert.Equal(45, Turn("LeverArm"), 1);
		// While the solved window closes, the market hotspot cannot be tapped.
		Assert.False(Host.Find("Market").collider.enabled);
		Closes("Dials");
		Assert.True(Host.Find("Market").collider.enabled);
	}

	[Fact]
	public void AFishOnTheScaleShowsThereAndCanBeTakenBack()
	{
		Open("FishStall");
		Player.Do("drag Trout Scale", "wait 1");
		// On the scale, the fish is swapped for its on-scale copy.
		Assert.False(Player.Shows("Trout"));
		Assert.True(Player.Shows("TroutOnScale"));
		Player.Do("drag TroutOnScale Basket", "wait 1");
		Assert.False(Player.Shows("TroutOnScale"));
		// When taken back, the trout returns to its start.
		Assert.Equal(new Vector3(-60, -40, -5), At("Trout"));
		Player.Do("drag Carp Scale");
		Closes("FishStall");
	}

	[Fact]
	public void TheTongsCarryTheEmberToTheCrucibleAndItStaysGoneOnTheNextVisit()
	{
		Open("Forge");
		Player.Do("drag Tongs Anvil", "wait 1");
		// The tongs hold the ember at (-20,0,-4) and leave their table copy shown.
		Assert.Equal(new Vector3(-20, 0, -4), At("Ember"));
		Assert.True(Player.Shows("TongsOnTable"));
		Player.Do("drag Tongs Crucible", "wait 1");
		Assert.True(Player.Shows("Melting"));
		Assert.False(Player.Shows("Ember"));
		Closes("Forge");
		Player.Do("tap ToForest", "tap ToForest", "wait 8");
		// The ember's gone state is saved under the profile's key for this window and object.
		Assert.Equal(0, PlayerPrefs.GetInt("Robin6GameDataVillage#ForgeWindow#Ember"));
		// Deleting the profile removes that key.
		Player.Do("tap MenuButton", "tap QuitToMainMenu", "tap DialogYes", "wait 2", "tap Profiles", "tap Robin/Delete", "tap DialogYes");
		Assert.False(PlayerPrefs.HasKey("Robin6GameDataVillage#ForgeWindow#Ember"));
	}
}
