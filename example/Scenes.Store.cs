// The host's store and ad objects: scene 0's billing and ad objects (each keeps itself across
// scenes where its code says so), the menu's buy, restore and upgrade buttons, the paywall in the
// forest and the upgrade pop-up.
using UnityEngine;

public static partial class Scenes
{
	// Scene 0: Google billing with its listener, the Amazon store with its listener, and the ad objects.
	static partial void StoreBootObjects()
	{
		GameObject google = Obj("GoogleInAppPurchase");
		Add<GALDEVEXGoogleStore>(google);
		Add<GoogleInAppPurchase>(google);
		GameObject amazon = Obj("GALDEVEXAmazon");
		Add<GALDEVEXAmazon>(amazon);
		Add<AmazonIAPEventListener>(amazon);
		Add<galdevexAndroid>(Obj("galdevexAndroid"));
		Add<galdevex_FuseBoxx>(Obj("galdevex_FuseBoxx"));
		// GALDEVEXChartboost is in no scene: nothing calls InitializeChartboost, which adds it.
	}

	// The menu's buy (gone once paid), restore and upgrade (shown only in a demo) buttons.
	static partial void StoreMenuButtons(GameObject menu)
	{
		GameObject buy = Box("Purchase", menu, 350, -250, 200, 50);
		Label(buy, "Buy the full game");
		Add<Purchase>(buy);
		GameObject restore = Box("AlreadyPaid", menu, 350, -320, 200, 50);
		Label(restore, "Restore purchase");
		Add<AlreadyPaid>(restore);
		GameObject upgrade = Box("Upgrade", menu, 350, -180, 200, 50);
		Label(upgrade, "Upgrade");
		Add<UpgradeShow>(upgrade);
	}

	// The story flag of the way on to the forest's far side, taken.
	public const int FAR_SIDE = 36;

	// The paywall: it bars the forest's far side while the Amazon purchase is not made.
	static partial void StoreHotspots(GameObject location, int level)
	{
		if (level != FOREST) return;
		StoryTap("FarSide", location, -450, 0, 100, 300).game_static = FAR_SIDE;
		GameObject paywall = Box("Paywall", location, -450, 0, 100, 300, -10);
		Label(paywall, "Full game only");
		Add<Paywall>(paywall);
	}

	// The upgrade pop-up (PurchaseScreen) with its buy and close buttons; it waits inactive until shown.
	static GameObject Prefab_Pop_Up_Purchase()
	{
		GameObject popup = Obj("Pop_Up_Purchase", null, 0, 0, -200);
		popup.layer = LayerMask.NameToLayer("MainTop");
		Art("PurchaseBackground", popup, 0, 0, 500, 300, 5);
		Text("PurchaseText", popup, "Upgrade to the full game", 0, 80);
		Add<UpgradeBtn>(Box("UpgradeBtn", popup, -100, -80, 160, 40));
		Add<UpgradeHide>(Box("UpgradeHide", popup, 100, -80, 160, 40));
		Label(popup.transform.Find("UpgradeBtn").gameObject, "Buy");
		Label(popup.transform.Find("UpgradeHide").gameObject, "Close");
		Add<PurchaseScreen>(popup);
		popup.SetActiveRecursively(false);
		return popup;
	}
}
