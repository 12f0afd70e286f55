using UnityEngine;

/// <summary>
/// Sits beside GALDEVEXAmazon and hears the same store answers (OnPurchaseAnswer): a purchase or a
/// restore that went through unlocks the full game, the Amazon twin of GoogleInAppPurchase.
/// </summary>
[RequireComponent (typeof (GALDEVEXAmazon))]
public class AmazonIAPEventListener : MonoBehaviour {

	public static string unlocked_android = "HAS_PURCHASED_AMAZON";
	public static int demo_android = 0;

	/// <summary>
	/// The StoreBridge answers "PURCHASED &lt;sku&gt;" or "RESTORED" when the player owns the game.
	/// </summary>
	void OnPurchaseAnswer(string message) {
		Debug.Log("AmazonIAPEventListener OnPurchaseAnswer " + message);
		if (message != null && (message.StartsWith("PURCHASED") || message.StartsWith("RESTORED"))) {
			demo_android = 1;
			IOUtils.Store(unlocked_android, 1);
		}
	}
}
