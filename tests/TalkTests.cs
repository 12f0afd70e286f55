/*
 * Each test starts from a fresh install, enters the village through Player.Do commands, then reads
 * on-screen text through Host.Find and compares it with GameTexts entries. The tests cover hints,
 * the bell's speech chain, the signposts, the stranger's dialogue and the merry-man pardon pop-up.
 * Hint and Line read the TextMesh of spawned clones. Line joins wrapped lines with spaces so they
 * can be compared with a single-line text. Several tests also require that Engine.errors stays at
 * zero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TalkTests
{
	/// <summary>
	/// NewInstall clears earlier progress, so each test starts in the same state whatever ran
	/// before it.
	/// </summary>
	static void EnterVillage()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done", "tap Play", "wait 1");
	}

	static string Hint() { return Host.Find("Message(Clone)").GetComponentInChildren<TextMesh>().text; }

	static string Line() { return Host.Find("SpeechDialog(Clone)/Text").GetComponent<TextMesh>().text.Replace("\n", " "); }

	[Fact]
	public void AHintShowsAtThePointerUntilItsTimeOrATapAndAWrongDropShowsAWrongMessage()
	{
		EnterVillage();
		Player.Do("tap Haystack", "wait 3.5");
		Assert.Equal(GameTexts.GetText(1, 1), Hint());
		// The hint is still up at 3.5 s and gone at 4.1 s, so its timeout lies between those two
		// points.
		Player.Do("wait 0.6");
		Assert.False(Player.Shows("Message(Clone)"));
		// Tapping the hint itself closes it before its time runs out.
		Player.Do("tap Haystack", "tap Message(Clone)");
		Assert.False(Player.Shows("Message(Clone)"));
		// The key is dropped on a screen point rather than on its target, which produces a
		// wrong-drop message.
		Player.Do("tap Chest", "wait 2", "tap NewItemPanel", "wait 2", "tap NewItemPanel", "wait 2", "drag Key 612,384");
		// Any of entries 2 to 7 of text group 1 is accepted as the wrong message.
		Assert.Contains(Hint(), new[] { 2, 3, 4, 5, 6, 7 }.Select(i => GameTexts.GetText(1, i)));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void TheBellsChainPlaysEachLineAsLongAsItsVoiceThenTheStoryGoesOn()
	{
		EnterVillage();
		Player.Do("tap Bell", "wait 0.6");
		Assert.True(Player.Shows("Robin"));
		Assert.Equal(GameTexts.GetFullText(3, 9), Line());
		// Line (3,9) is still showing at 3.0 s and is replaced by (3,10) at 4.0 s, so the first
		// voice lasts between three and four seconds.
		Player.Do("wait 2.4");
		Assert.Equal(GameTexts.GetFullText(3, 9), Line());
		Player.Do("wait 1");
		Assert.Equal(GameTexts.GetFullText(3, 10), Line());
		Player.Do("wait 3");
		// After the last line, the speaker and the bubble are gone and the pardoned title shows
		// text (3,11).
		Assert.False(Player.Shows("Robin") || Player.Shows("Bubble"));
		Assert.Equal(GameTexts.GetText(3, 11), Host.Find("PardonedTitle").GetComponent<TextMesh>().text);
		Player.Do("tap Pardoned(Clone)");
		Assert.False(Player.Shows("Pardoned(Clone)"));
	}

	[Fact]
	public void AChainCutShortByLeavingTheLocationDoesNotBlockTheNextOne()
	{
		EnterVillage();
		// The chain is left one second in, and the player comes back to the village before tapping
		// the Bell again.
		Player.Do("tap Bell", "wait 1", "tap ToForest", "tap ToForest", "wait 3", "tap ToVillage", "tap ToVillage", "wait 3");
		Player.Do("tap Bell", "wait 1");
		// The new chain must start again at its first line.
		Assert.Equal(GameTexts.GetFullText(3, 9), Line());
	}

	[Fact]
	public void TheSignpostsTextObjectsFillTheirTexts()
	{
		EnterVillage();
		// Look gives a text dump in which each object's name is followed by its quoted text.
		string look = Host.Look();
		Assert.Contains("SignName \"Village\"", look);
		Assert.Contains("SignShadow \"Village\"", look);
		Assert.Contains("Shadow \"Find the items on the list.\"", look);
		Assert.Contains("SignPlace \"Village, by the forest\"", look);
		Assert.Contains("SignReward \"Reward:20\"", look);
	}

	[Fact]
	public void TalkingToTheStrangerLeadsOnClosesOrCompletesWithItsAction()
	{
		EnterVillage();
		Player.Do("tap Stranger");
		Assert.True(Player.Shows("Stranger") && Player.Shows("Hello, traveller.") && Player.Shows("Tell me more."));
		// The second option closes the dialogue without leading on.
		Player.Do("tap Option2");
		Assert.False(Player.Shows("Dialogue(Clone)"));
		Player.Do("tap Stranger", "tap Tell me more.");
		Assert.True(Player.Shows(GameTexts.GetText(3, 5)));
		// The two-line farewell, shown again by the next conversation, keeps twice a line's height.
		Assert.Equal(2 * Host.Find("Option1").collider.bounds.size.y, Host.Find("Option2").collider.bounds.size.y);
		// The closing option runs the conversation's action, which spawns the merry-man pop-up.
		Player.Do("tap Thank you for your help.", "wait 0.1");
		Assert.False(Player.Shows("Dialogue(Clone)") || Player.Shows("Stranger"));
		Assert.True(Player.Shows("NewMerryMan(Clone)"));
	}

	[Fact]
	public void TheMerryManPopUpClosesOnATapAndLaysOutAPardonThatCountsOnce()
	{
		EnterVillage();
		Player.Do("tap Stranger", "tap Tell me more.", "tap Thank you for your help.", "wait 1");
		Assert.Equal("Will Scarlet", Host.Find("ManName").GetComponent<TextMesh>().text);
		// Only the first two man figures are drawn; the third is hidden.
		Assert.True(Host.Find("Man1").renderer.enabled && Host.Find("Man2").renderer.enabled && !Host.Find("Man3").renderer.enabled);
		Player.Do("tap NewMerryMan(Clone)", "tap Pardon");
		Assert.False(Player.Shows("NewMerryMan(Clone)") || Player.Shows("Pardon"));
		Assert.True(Player.Shows("A pardon for the miller."));
		// The counter shows one of five, and the first pardon is stored as 1 in PlayerPrefs.
		Assert.Equal("1/5", Host.Find("FoundPardonCount/Text").GetComponent<TextMesh>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("RobinPardon0"));
		Player.Do("wait 3");
		Assert.False(Player.Shows("FoundPardon(Clone)"));
		Assert.Equal(0, Engine.errors);
	}
}
