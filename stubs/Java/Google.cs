// Stands in for the Java side of the Google Play build (com.pelbetia.unity3d.google.StoreBridge):
// the in-app billing bridge. The player has not paid, so a purchase comes back CANCELED and a
// restore NOTOWNED; only a test sets paid.
using com.unity3d.player;

namespace com.pelbetia.unity3d.google
{
	/// <summary>
	/// Answers each request by a message to the game object named at Initialize.
	/// </summary>
	public class StoreBridge
	{
		public static bool paid = false;
		static string listener;

		public static void Initialize(object activity, string gameObjectName)
		{
			listener = gameObjectName;
		}

		public static bool StartPurchase(string sku, string async)
		{
			UnityPlayer.UnitySendMessage(listener, "OnPurchaseAnswer", paid ? "PURCHASED" : "CANCELED");
			return true;
		}

		public static bool RestorePurchases(string async)
		{
			UnityPlayer.UnitySendMessage(listener, "OnPurchaseRestoreAnswer", paid ? "ALREADYOWNED" : "NOTOWNED");
			return true;
		}
	}
}
