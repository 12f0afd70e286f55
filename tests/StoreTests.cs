using System;
using System.IO;
using UnityEngine;
using Xunit;
using GoogleBilling = com.pelbetia.unity3d.google.StoreBridge;

public class StoreTests
{
	static void ToMenu()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done");
	}

	/// <summary>Runs the commands and gives what the game logged meanwhile.</summary>
	static string Log(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { Player.Do(commands); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	[Fact]
	public void BuyingAsksTheStoreWhichAnswersUnpaidAndTheBuyButtonStays()
	{
		ToMenu();
		Assert.Contains("OnPurchaseAnswer()CANCELED", Log("tap Purchase"));
		Assert.Equal(0, GoogleInAppPurchase.demo_google);
		Assert.False(PlayerPrefs.HasKey(GoogleInAppPurchase.unlocked_google));
		Assert.True(Player.Shows("Purchase"));
	}

	[Fact]
	public void APaidPurchaseUnlocksTheGameAndRemovesTheBuyButton()
	{
		ToMenu();
		GoogleBilling.paid = true;
		Player.Do("tap Purchase");
		Assert.Equal(1, GoogleInAppPurchase.demo_google);
		Assert.Equal(1, PlayerPrefs.GetInt("HAS_PURCHASED_RQ"));
		Assert.False(Player.Shows("Purchase"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void RestoringFindsNothingUntilTheStoreKnowsThePurchase()
	{
		ToMenu();
		Assert.Contains("OnPurchaseRestoreAnswer()NOTOWNED", Log("tap AlreadyPaid"));
		Assert.True(Player.Shows("Purchase"));
		GoogleBilling.paid = true;
		Player.Do("tap AlreadyPaid");
		Assert.Equal(1, GoogleInAppPurchase.demo_google);
		Assert.False(Player.Shows("Purchase"));
	}

	[Fact]
	public void ThePaywallStaysAndBarsTheFarSideUntilThePlayerHasBoughtOnAmazon()
	{
		ToVillage();
		Player.Do("tap ToForest", "tap ToForest", "wait 5");
		Assert.Equal(Scenes.FOREST, Application.loadedLevel);
		Assert.False(GALDEVEXAmazon.IsAvailable());
		Assert.Equal(0, AmazonIAPEventListener.demo_android);
		Assert.True(Player.Shows("Paywall"));
		Player.Do("tap FarSide");
		Assert.False(GameStatics.IsActive(Scenes.FAR_SIDE));
		// The Amazon store's answer to a player who has bought.
		Host.Find("GALDEVEXAmazon").SendMessage("OnPurchaseAnswer", "RESTORED");
		Player.Do("wait 0.1", "tap FarSide");
		Assert.False(Player.Shows("Paywall"));
		Assert.True(GameStatics.IsActive(Scenes.FAR_SIDE));
	}

	[Fact]
	public void TheFullGameHidesTheUpgradeButton()
	{
		ToMenu();
		Assert.True(ExternSupport.full);
		Assert.False(Player.Shows("Upgrade"));
	}

	[Fact]
	public void InADemoUpgradeOpensThePurchasePopUpWhoseButtonsCloseIt()
	{
		Player.NewInstall();
		ExternSupport.full = false; // a demo build
		Player.Do("wait 4", "type Robin", "tap Done", "tap Upgrade");
		Assert.True(PurchaseScreen.Showing());
		Assert.False(Host.Find("Play").collider.enabled);
		Player.Do("tap UpgradeHide", "wait 2");
		Assert.False(PurchaseScreen.Showing());
		Assert.Equal(MainMenu.MAIN_MENU_SCENE_IDX, Application.loadedLevel);
		Player.Do("tap Upgrade", "tap UpgradeBtn");
		Assert.False(PurchaseScreen.Showing());
		Assert.True(ExternSupport.full);
		Assert.False(Player.Shows("Upgrade"));
		Assert.True(Host.Find("Play").collider.enabled);
		Assert.Equal(0, Engine.errors);
	}

	static void ToVillage()
	{
		ToMenu();
		Player.Do("tap Play", "wait 2");
	}

	[Fact]
	public void ASolvedPuzzleAsksTheAdServiceOnceAndNoAdShows()
	{
		ToVillage();
		string log = Log("tap Discs", "tap EastDisc", "wait 1", "tap MiddleDisc", "wait 3").Replace("\r", "");
		// Asked when the puzzle spot's count is reached (every puzzle), and only then.
		Assert.Contains("ShowInterstitial\nad not available: 0 error:0\n", log);
		Assert.Equal(2, log.Split("ad not available").Length);
	}

	/// <summary>From the village, enters the market's hidden-object scene, finds all and gives what was logged.</summary>
	static string FinishMarket()
	{
		Player.Do("tap Market", "wait 3");
		string log = "";
		// Only the names on the list can be found, so the player goes round the stall until it is done.
		for (int round = 0; round < 3; round++)
			foreach (string item in new[] { "Apple_group_1", "Apple_group_2", "Apple_group_3", "Horseshoe", "Lantern", "Pail", "Horn", "Basket" })
			{
				GameObject go = Host.Find(item);
				if (go != null && go.collider != null && go.collider.enabled) log += Log("tap " + item, "wait 2");
			}
		return log.Replace("\r", "");
	}

	[Fact]
	public void AFinishedHiddenObjectSceneAsksNothingTillItsSpotCountIsReached()
	{
		ToVillage();
		string log = FinishMarket();
		Assert.Contains("ShowInterstitial\n", log);
		Assert.DoesNotContain("ad not available", log);
		// A new install whose ad server turns the puzzle spot off and asks at the hidden-object spot after every scene.
		ToVillage();
		galdevex_FuseBoxx.fuseConfigParams.Ad_Spot1 = 0;
		galdevex_FuseBoxx.fuseConfigParams.AdFrequency_AdSpot2 = 1;
		log = FinishMarket();
		Assert.Contains("ShowInterstitial\nad not available: 0 error:0\n", log);
		Assert.Equal(2, log.Split("ad not available").Length);
	}
}
