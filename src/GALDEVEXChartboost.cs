/*
 * Starts a Java ad bridge once credentials are known and forwards interstitial and back-key
 * requests to it. InitializeChartboost stores the app id, signature and activity flag, adds this
 * component to the holder and keeps the holder across scenes. Update then runs init on the first
 * frame both strings are non-null, and again after each OnEnable.
 */
using UnityEngine;

public class GALDEVEXChartboost : MonoBehaviour
{
	public static GALDEVEXChartboost s_instance = null;

	bool m_mustReinitChartboost = true;

	/// <summary>
	/// Passes the current activity, the credentials and the flag as "true" or "false" to the bridge
	/// class, then clears the reinit flag so Update stops retrying.
	/// </summary>
	private void init()
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		cls_UnityPlayer = new AndroidJavaClass("com.pelbetia.chartboost.Instance");
		cls_UnityPlayer.CallStatic("OnInitializeDirectFromUnity", obj_Activity, s_appId, s_appSignature, s_impressionsUsesActivities ? "true" : "false");
		
		m_mustReinitChartboost = false;
	}

	static string s_appId;
	static string s_appSignature;
	static bool s_impressionsUsesActivities = false;

	public static void InitializeChartboost( GameObject holder, string appId, string appSignature, bool usesImpressionsActivity )
	{
		// Only the first call takes effect; later calls are ignored, even ones with other
		// credentials.
		if ( null == s_instance ) {
			s_impressionsUsesActivities = usesImpressionsActivity;
			s_appId = appId;
			s_appSignature = appSignature;
			s_instance = holder.AddComponent< GALDEVEXChartboost >();
            DontDestroyOnLoad(holder);
		}
	}

	public static bool IsShowingInterstitial() 
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.pelbetia.chartboost.Instance");
		return cls_UnityPlayer.CallStatic<bool>("IsShowingInterstitial");
	}

	public static bool ShowInterstitial() 
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.pelbetia.chartboost.Instance");
		return cls_UnityPlayer.CallStatic<bool>("showInterstitial");
	}

	void Awake()
	{
		m_mustReinitChartboost = true;
	}

	void OnEnable()
	{
		m_mustReinitChartboost = true;
	}
	
	void Update()
	{
		if ( m_mustReinitChartboost ) {
			if (null != s_appId && null != s_appSignature){
				init();
				m_mustReinitChartboost = false;
			}
		}
		else if ( Input.GetKeyUp(KeyCode.Escape) )
		{
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.pelbetia.chartboost.Instance");
			bool result = cls_UnityPlayer.CallStatic<bool>("OnBackPressedDirectFromUnity");
		}
	}
}
