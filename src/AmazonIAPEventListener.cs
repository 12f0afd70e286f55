using UnityEngine;

/// <summary>
/// Sits beside GALDEVEXAmazon and hears the same store answers (OnPurchaseAnswer): a purchase or a
/// restore that went through sets demo_android, the Amazon twin of GoogleInAppPurchase.demo_google.
/// </summary>
[RequireComponent (typeof (GALDEVEXAmazon))]
public class AmazonIAPEventListener : MonoBehaviour {

	public static int demo_android = 0;

	/// <summary>
	/// The StoreBridge answers "PURCHASED &lt;sku&gt;" or "RESTORED" when the player owns the game.
	/// </summary>
	void OnPurchaseAnswer(string message) {
		Debug.Log("AmazonIAPEventListener OnPurchaseAnswer " + message);
		if (message.StartsWith("PURCHASED") || message.StartsWith("RESTORED")) {
			demo_android = 1;
		}
	}
}
