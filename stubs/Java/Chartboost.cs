// Stands in for the Java class com.pelbetia.chartboost.Instance of the Chartboost ad plug-in:
// it shows no ad to this player.
namespace com.pelbetia.chartboost
{
	public class Instance
	{
		public static void OnInitializeDirectFromUnity(object activity, string appId, string appSignature, string impressionsUseActivities)
		{
		}

		public static bool IsShowingInterstitial()
		{
			return false;
		}

		public static bool showInterstitial()
		{
			return false;
		}

		public static bool OnBackPressedDirectFromUnity()
		{
			return false;
		}
	}
}
