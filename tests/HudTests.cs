/*
 * Checks the item bar. It covers how received items are presented in pop-ups, placed in slots,
 * used by dragging or tapping onto a target, paged with arrows, and saved per profile.
 * EnterVillage starts a new install with a profile and enters the village. OpenChest takes the key
 * and the ropes through both pop-ups. Item state is read through HudManager, slot positions
 * through localPosition, and labels through the item's child TextMesh.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests
{
	static void EnterVillage()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 2");
	}

	// The chest gives the key and two ropes: two pop-ups, the ropes merged into one.
	static void OpenChest()
	{
		Player.Do("tap Chest", "tap NewItemPanel", "tap NewItemPanel");
	}

	static string Label(string item) { return Host.Find(item).GetComponentInChildren<TextMesh>().text; }

	[Fact]
	public void ReceivedItemsArePresentedMergedAndTakeTheFirstFreeSlots()
	{
		EnterVillage();
		// While the pop-up is up, the rope's collider stays off, and a tap on the Mine does not
		// replace the panel.
		Player.Do("tap Chest");
		Assert.True(Player.Shows("2x Ropes"));
		Assert.False(Host.Find("Rope").collider.enabled);
		Player.Do("tap Mine");
		Assert.True(Player.Shows("2x Ropes"));
		Player.Do("tap NewItemPanel");
		Assert.True(Player.Shows("Key"));
		Player.Do("tap NewItemPanel");
		Assert.False(Player.Shows("NewItemPanel"));
		// Slots fill in order from x = -300 in steps of 120, so the key takes the first slot at
		// -300 and the rope the second at -180.
		Assert.True(Host.Find("Key").collider.enabled && Host.Find("Rope").collider.enabled);
		Assert.Equal(new Vector3(-300, -340, 0), Host.Find("Key").transform.localPosition);
		Assert.Equal(new Vector3(-180, -340, 0), Host.Find("Rope").transform.localPosition);
		// The two ropes are merged into one slot under the plural name.
		Assert.Equal("Ropes (2/3)", Label("Rope"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void DroppingAnItemOnItsTargetUsesItAndOnNothingShowsTheWrongMessage()
	{
		EnterVillage();
		OpenChest();
		// The key is used up on the door, and the rope moves down into the freed first slot.
		Player.Do("drag Key Door");
		Assert.True(Player.Shows("OpenDoor"));
		Assert.False(HudManager.HasItem(Scenes.KEY));
		Assert.Equal(new Vector3(-300, -340, 0), Host.Find("Rope").transform.localPosition);
		Assert.False(Player.Shows("Message(Clone)"));
		// A drop on empty screen leaves the item where it was and shows any one of the wrong-item
		// texts listed in the assertion.
		Player.Do("drag Rope 600,500");
		string text = Host.Find("Message(Clone)").GetComponentInChildren<TextMesh>().text;
		Assert.Contains(text, new[] { 2, 3, 4, 5, 6, 7 }.Select(i => GameTexts.GetText(1, i)));
		Assert.Equal(new Vector3(-300, -340, 0), Host.Find("Rope").transform.localPosition);
	}

	[Fact]
	public void TappingAnItemThenItsTargetUsesItAndTheUseCountKeepsItForASecondUse()
	{
		EnterVillage();
		OpenChest();
		// The first use on the pulley raises the bucket but leaves two ropes. The second use takes
		// one, and the label turns singular at 1.
		Player.Do("tap Rope", "tap Pulley");
		Assert.True(Player.Shows("Bucket"));
		Assert.Equal(2, HudManager.hud.GetItemQuantity(Scenes.ROPE));
		Player.Do("tap Rope", "tap Pulley");
		Assert.Equal(1, HudManager.hud.GetItemQuantity(Scenes.ROPE));
		Assert.Equal("Rope (1/3)", Label("Rope"));
	}

	[Fact]
	public void TheArrowsPageTheBarAndTheGlowFollowsThePage()
	{
		EnterVillage();
		OpenChest();
		// The sack's four items fill the bar: Bread and Letter are received into no free slot.
		Player.Do("tap Mine", "tap NewItemPanel", "tap Atlas", "tap NewItemPanel", "tap Sack", "tap NewItemPanel");
		// While pop-ups are still queued, the key is not reported as tappable.
		Assert.DoesNotContain("Key (tap)", Host.Look());
		for (int i = 0; i < 3; i++) Player.Do("tap NewItemPanel");
		// The first page has no left arrow.
		Assert.False(Player.Shows("ArrowLeft"));
		Player.Do("tap ArrowRight");
		// Paging puts the next page's first item in slot -300 and parks the first page's items at
		// x = 1000. The glow dot moves from -40 to 0.
		Assert.Equal(new Vector3(-300, -340, 0), Host.Find("Bread").transform.localPosition);
		Assert.Equal(1000, Host.Find("Key").transform.localPosition.x);
		Assert.Equal(0, Host.Find("DotGlow").transform.position.x);
		Assert.True(Host.Find("Bread").collider.enabled);
		Assert.Contains("Bread (tap)", Host.Look());
		Player.Do("tap ArrowLeft");
		Assert.Equal(new Vector3(-300, -340, 0), Host.Find("Key").transform.localPosition);
		Assert.Equal(-40, Host.Find("DotGlow").transform.position.x);
	}

	[Fact]
	public void AJarSavedEmptyShowsNoNumberAndGivesNoHintUntilOneComesBack()
	{
		EnterVillage();
		Player.Do("tap Jar", "wait 7", "tap Market", "wait 1");
		// Three hints empty the jar before quitting saves the state.
		for (int i = 0; i < 3; i++) Player.Do("tap JarHint", "wait 2");
		Player.Do("tap CloseButton", "quit");
		Player.Restart();
		Player.Do("wait 4", "tap Play", "wait 2");
		// With no hints left, the count is hidden and a tap gives nothing; after 30 seconds one
		// comes back.
		Assert.False(Player.Shows("HintCount"));
		Player.Do("tap JarHint");
		Assert.False(Player.Shows("Hint"));
		Player.Do("wait 30", "tap JarHint");
		Assert.True(Player.Shows("Hint"));
	}

	[Fact]
	public void TheFurnaceTakesAllTheOreAndTheMapOneCountryAPiece()
	{
		EnterVillage();
		Player.Do("tap Mine", "tap NewItemPanel", "tap Atlas", "tap NewItemPanel");
		// The furnace takes every ore at once, and the map takes the country item; both leave the
		// bar.
		Player.Do("drag Ore Furnace", "drag Country Map");
		Assert.True(Player.Shows("FurnaceFire"));
		Assert.False(HudManager.HasItem(Scenes.ORE));
		Assert.True(Player.Shows("Country1") && Player.Shows("Country2") && Player.Shows("Country3"));
		Assert.False(HudManager.HasItem(Scenes.COUNTRY));
	}

	[Fact]
	public void OneOreIsTheWrongQuantityAndStays()
	{
		EnterVillage();
		Player.Do("tap Mine", "tap NewItemPanel");
		// Removing one ore leaves a single one, as the check below reads, and the furnace refuses
		// that quantity.
		HudManager.RemoveItem(Scenes.ORE);
		Player.Do("drag Ore Furnace");
		Assert.False(Player.Shows("FurnaceFire"));
		Assert.Equal(1, HudManager.hud.GetItemQuantity(Scenes.ORE));
	}

	[Fact]
	public void ItemsAndUseCountsAreKeptAcrossScenesAndRunsAndErasedWithTheProfile()
	{
		EnterVillage();
		OpenChest();
		Player.Do("tap Rope", "tap Pulley", "tap ToForest", "tap ToForest", "wait 8");
		Assert.Equal(Scenes.FOREST, Application.loadedLevel);
		// Items carry over the scene change.
		Assert.True(HudManager.HasItem(Scenes.KEY) && Player.Shows("Rope"));
		Player.Do("quit");
		Player.Restart();
		Player.Do("wait 4", "tap Play", "wait 2");
		Assert.True(HudManager.HasItem(Scenes.KEY));
		Assert.Equal("Ropes (2/3)", Label("Rope"));
		// The rope's pulley use is saved under its own key, apart from the quantity.
		Assert.Equal(1, PlayerPrefs.GetInt("RobinItemUsage1"));
		Player.Restart();
		// Deleting the profile must erase its item and use-count keys.
		Player.Do("wait 4", "tap Profiles", "tap Robin/Delete", "tap DialogYes");
		Assert.False(PlayerPrefs.HasKey("RobinItems") || PlayerPrefs.HasKey("RobinItems0") || PlayerPrefs.HasKey("RobinItemUsage") || PlayerPrefs.HasKey("RobinItemUsage1"));
	}
}
