// Stands in for the Java side of the Amazon build (com.pelbetia.amazon, com.pelbetia.unity3d.amazon):
// the Kindle check (not a Kindle), the store bridge (answers unpaid) and GameCircle (not signed in).
using com.unity3d.player;

namespace com.pelbetia.amazon
{
	public class Util
	{
		public static bool IsKindleFire()
		{
			return false;
		}
	}

	public class GameCircle
	{
		public static void LinkActivity(object activity)
		{
		}

		public static void InitializeWithLinkedActivity(string achievements, string leaderboards)
		{
		}

		public static bool ReportAchievement(string identifier, string progress)
		{
			return false;
		}

		public static bool ShowAchievements()
		{
			return false;
		}
	}
}

namespace com.pelbetia.unity3d.amazon
{
	/// <summary>
	/// Answers each request by OnPurchaseAnswer to the game object named at Initialize. The player
	/// has not paid; only a test sets paid.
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
			UnityPlayer.UnitySendMessage(listener, "OnPurchaseAnswer", (paid ? "PURCHASED " : "FAILED ") + sku);
			return true;
		}

		public static bool RestorePurchases(string async)
		{
			UnityPlayer.UnitySendMessage(listener, "OnPurchaseAnswer", paid ? "RESTORED" : "NOT_RESTORED");
			return true;
		}
	}
}
