/*
 * Drives the market hidden-object scene through player taps and checks its list, counter, hints,
 * completion and saved progress. OpenMarket brings a fresh or restarted game to the open scene,
 * and List reads the labels drawn at that moment. FindListed plays by taking the top label each
 * time and tapping its object, so a test need not know which items were dealt. Found reads the
 * counter text. Each test starts either from OpenMarket or from an inline new install when it has
 * to set a static before the scene opens.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HiddenObjectTests
{
	// What the list calls each item (HiddenObjects.txt, "#market"): the object a player looks for.
	static readonly Dictionary<string, string> items = new Dictionary<string, string> {
		{ "Old horseshoe", "Horseshoe" }, { "Oil lantern", "Lantern" }, { "Milk pail", "Pail" },
		{ "Hunting horn", "Horn" }, { "Wicker basket", "Basket" } };

	static void OpenMarket(bool new_install = true)
	{
		// A new install must have a profile name typed before the menu appears. A restart already
		// has its current profile saved, so it only waits out the intro.
		if (new_install)
		{
			Player.NewInstall();
			Player.Do("wait 4", "type Robin", "tap Done");
		}
		else
		{
			Player.Restart();
			Player.Do("wait 4");
		}
		Player.Do("tap Play", "wait 1", "tap Market", "wait 1");
	}

	/// <summary>The names the list shows now.</summary>
	static List<string> List()
	{
		List<string> names = new List<string>();
		// Labels whose renderer is off are not part of the list shown, so they are skipped. The
		// first label FindListed takes is whichever comes first here.
		foreach (HiddenObjectName n in (HiddenObjectName[])Object.FindObjectsOfType(typeof(HiddenObjectName)))
			if (n.renderer.enabled) names.Add(n.GetComponent<TextMesh>().text);
		return names;
	}

	/// <summary>Finds up to count listed items as a player does, reading the list; gives the objects tapped.</summary>
	static List<string> FindListed(int count)
	{
		List<string> tapped = new List<string>();
		// The list is read again on each round because each tap changes it. The loop also stops
		// once the list is empty, so asking for more items than remain ends early.
		while (tapped.Count < count && List().Count > 0)
		{
			string label = List()[0];
			// A label that is not in items is the apple group's count label, such as 3xApple. Its
			// object is the first of Apple_group_1 to 3 that is still shown.
			string item = items.ContainsKey(label) ? items[label] : null;
			for (int i = 1; item == null && i <= 3; i++)
				if (Player.Shows("Apple_group_" + i)) item = "Apple_group_" + i;
			Player.Do("tap " + item, "wait 1");
			// The returned names are objects, not labels, so callers can use Player.Shows on them
			// after a restart.
			tapped.Add(item);
		}
		return tapped;
	}

	static string Found() { return Host.Find("FoundItems").GetComponent<TextMesh>().text; }

	[Fact]
	public void TheHotspotOpensTheSceneWithItsListFrameAndListCamera()
	{
		OpenMarket();
		List<string> list = List();
		// Four labels fit the list at once, and 7 is the total to be found.
		Assert.Equal(4, list.Count);
		Assert.Contains("3xApple", list);
		Assert.All(list, l => Assert.True(l == "3xApple" || items.ContainsKey(l)));
		Assert.Equal("Found 0 of 7", Found());
		Assert.True(Player.Shows("CloseButton") && Player.Shows("HOListCamera") && Player.Shows("ZoomCamera"));
		Assert.False(Player.Shows("Goals"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void TappingListedItemsFindsThemAndCountsAGroupDown()
	{
		OpenMarket();
		// One apple of the group counts as one find: the label steps from 3xApple to 2xApple and
		// the counter goes to 1.
		Player.Do("tap Apple_group_1", "wait 1");
		Assert.Contains("2xApple", List());
		Assert.False(Player.Shows("Apple_group_1"));
		Assert.Equal("Found 1 of 7", Found());
		// Any listed ordinary item will do, and its object name comes from items.
		string label = List().Find(l => items.ContainsKey(l));
		Player.Do("tap " + items[label], "wait 1");
		Assert.DoesNotContain(label, List());
		Assert.False(Player.Shows(items[label]));
		Assert.Equal("Found 2 of 7", Found());
	}

	[Fact]
	public void AGroupDealtUnderAnotherIsListedOnceTheOneAboveIsFound()
	{
		Player.NewInstall();
		// This is set after NewInstall, whose Restart resets statics, and before the scene opens.
		// That is why OpenMarket, which would install again, is not used here.
		HiddenObject.stack_size = 4; // four list slots for the five groups: the fifth goes under the first
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 1", "tap Market", "wait 1");
		Assert.Equal(4, List().Count);
		// Finding all seven shows that the group dealt underneath reached the list once the slot
		// above it cleared.
		FindListed(7);
		Assert.True(Player.Shows("HOCompleted(Clone)"));
	}

	[Fact]
	public void TheCollectedJarGivesAHintCountsDownAndRefills()
	{
		OpenMarket();
		Player.Do("tap CloseButton", "wait 1");
		Assert.False(Player.Shows("JarHint"));
		// The jar has to be collected before the hint button appears. The 7-second wait lets the
		// pickup finish before the market is reopened.
		Player.Do("tap Jar", "wait 7", "tap Market", "wait 1", "tap JarHint");
		Assert.True(Player.Shows("Hint"));
		Player.Do("wait 4", "tap CloseButton", "tap ToForest", "tap ToForest", "wait 8");
		// The keys carry the profile name as a prefix. After one hint has been spent, the saved
		// count reads 2.
		Assert.Equal(2, PlayerPrefs.GetInt("RobinHintCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("RobinHintButton"));
		// After the 31-second wait and another trip, the saved count is one higher, so the hint
		// refills with time.
		Player.Do("wait 31", "tap ToVillage", "tap ToVillage", "wait 2");
		Assert.Equal(3, PlayerPrefs.GetInt("RobinHintCount"));
	}

	[Fact]
	public void FindingEverythingCompletesClosesAndTakesTheHotspotAway()
	{
		OpenMarket();
		FindListed(7);
		Assert.True(Player.Shows("HOCompleted(Clone)"));
		Player.Do("wait 3");
		// Three seconds after completion, both the stall and the hotspot are gone.
		Assert.False(Player.Shows("MarketStall") || Player.Shows("Market"));
		Assert.True(GameStatics.IsActive(Scenes.MARKET_DONE));
		Player.Do("tap ToForest", "tap ToForest", "wait 8");
		// The restart checks that the completion was saved and that the hotspot does not come
		// back.
		Player.Restart();
		Player.Do("wait 4", "tap Play", "wait 1");
		Assert.False(Player.Shows("Market"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void SkipFinishesTheSceneAndCloseLeavesItOpenToComeBack()
	{
		OpenMarket();
		Player.Do("tap CloseButton", "wait 1");
		Assert.False(Player.Shows("MarketStall"));
		Assert.True(Player.Shows("Market"));
		Player.Do("tap Market", "wait 1", "tap skip_minigame", "wait 3");
		Assert.False(Player.Shows("Market"));
		Assert.True(GameStatics.IsActive(Scenes.MARKET_DONE));
	}

	[Fact]
	public void ARoundWithoutAHintAfterATripToTheForestUnlocksItsAchievement()
	{
		OpenMarket();
		// The trip to the forest and back comes before the round, and the round then uses no hint.
		Player.Do("tap CloseButton", "tap ToForest", "tap ToForest", "wait 8", "tap ToVillage", "tap ToVillage", "wait 8", "tap Market", "wait 1");
		FindListed(7);
		Player.Do("wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("RobinAchievement30"));
	}

	[Fact]
	public void AHalfDoneSceneComesBackWithTheSameItemsFoundAfterARestart()
	{
		OpenMarket();
		// Both the objects tapped and the labels left are kept, for comparison after the restart.
		List<string> found = FindListed(2);
		List<string> left = List();
		Player.Do("tap CloseButton", "tap ToForest", "tap ToForest", "wait 8");
		OpenMarket(false);
		Assert.Equal("Found 2 of 7", Found());
		// The list must come back in the same order, not only with the same labels.
		Assert.Equal(left, List());
		Assert.All(found, f => Assert.False(Player.Shows(f)));
		// The five items left finish the scene.
		FindListed(5);
		Player.Do("wait 3");
		Assert.False(Player.Shows("Market"));
	}
}
