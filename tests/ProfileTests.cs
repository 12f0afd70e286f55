/*
 * Checks profile creation, the refusal of empty or repeated names, selection and deletion through
 * the profile list. CreateRobinAndMarian leaves two profiles, with the second current and the list
 * open. The checks read Profiles and the profile-prefixed PlayerPrefs keys.
 */
using UnityEngine;
using Xunit;

public class ProfileTests
{
	static void CreateRobinAndMarian()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done", "tap Profiles", "tap New profile", "type Marian", "tap Done", "tap Profiles");
	}

	[Fact]
	public void CreatingAddsTheProfileStoresItsModeAndMakesItCurrent()
	{
		CreateRobinAndMarian();
		Assert.Equal(2, Profiles.CountProfiles());
		Assert.Equal("Marian", Profiles.GetCurrentProfileName());
		Assert.True(PlayerPrefs.HasKey("MarianGameMode"));
		Assert.True(Player.Shows("Robin") && Player.Shows("Marian"));
	}

	[Fact]
	public void AnEmptyOrRepeatedNameIsRefusedWithItsMessage()
	{
		Player.NewInstall();
		// Done with nothing typed brings up the empty-name popup, which must be tapped away before
		// typing.
		Player.Do("wait 4", "tap Done");
		Assert.True(Player.Shows(GameTexts.GetText(0, 6, 21)));
		Player.Do("tap Popup(Clone)", "type Robin", "tap Done", "tap Profiles", "tap New profile", "type Robin", "tap Done");
		Assert.True(Player.Shows(GameTexts.GetText(0, 7, 21)));
		Assert.False(Player.Shows(GameTexts.GetText(0, 6, 21)));
		Assert.Equal(1, Profiles.CountProfiles());
	}

	[Fact]
	public void SelectingARowMakesItsProfileCurrentAndKeepsItAfterARestart()
	{
		CreateRobinAndMarian();
		Player.Do("tap Robin");
		Assert.Equal("Robin", Profiles.GetCurrentProfileName());
		// The current row animates and the other does not.
		Assert.True(Host.Find("Robin").GetComponent<PackedSprite>().IsAnimating());
		Assert.False(Host.Find("Marian").GetComponent<PackedSprite>().IsAnimating());
		Player.Restart();
		Player.Do("wait 4");
		Assert.Equal("Robin", Profiles.GetCurrentProfileName());
	}

	[Fact]
	public void DeletingAsksFirstAndYesErasesTheProfileAndItsData()
	{
		CreateRobinAndMarian();
		// These keys are set directly, so the test can see that deletion removes saved data beyond
		// the mode key.
		PlayerPrefs.SetInt("MarianGold", 30);
		PlayerPrefs.SetInt("MarianSaveGame5", 1);
		PlayerPrefs.SetInt("MarianJournalBio0", 1);
		// No keeps both profiles.
		Player.Do("tap Marian/Delete", "tap DialogNo");
		Assert.Equal(2, Profiles.CountProfiles());
		Player.Do("tap Marian/Delete", "tap DialogYes");
		Assert.Equal(1, Profiles.CountProfiles());
		Assert.False(Player.Shows("Marian"));
		Assert.False(PlayerPrefs.HasKey("MarianGold") || PlayerPrefs.HasKey("MarianGameMode"));
		Assert.False(PlayerPrefs.HasKey("MarianSaveGame5") || PlayerPrefs.HasKey("MarianJournalBio0"));
		// Once the current profile is deleted, the remaining one becomes current.
		Assert.Equal("Robin", Profiles.GetCurrentProfileName());
		Assert.Equal(0, Engine.errors);
	}
}
