using UnityEngine;

/// <summary>
/// Singleton bridge to the Amazon Java plugins. Every static call returns false until Awake has
/// created the Java class handles on a Kindle device.
/// </summary>
public class GALDEVEXAmazon : MonoBehaviour
{
	void Awake()
	{
		// The first instance becomes the shared one. Later copies are destroyed immediately so
		// callbacks reach a single object.
		if ( null == g_sharedInstance ) {
            g_sharedInstance = this;

            // If we're currently on a kindle, then initialize stuff
            if ( true == IsAvailable() ) {
				// Grab an instance of the current activity
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = javaClass.GetStatic< AndroidJavaObject >("currentActivity");

                // Initialize Section
                {
					// Grabs our java class and initializes it
					g_jClassStore = new AndroidJavaClass("com.pelbetia.unity3d.amazon.StoreBridge");

					// Initializes the StoreBridge class.
					g_jClassStore.CallStatic("Initialize", activity, gameObject.name);
				}

				// GameCircle Section
				{
					// Grabs our java class and initializes it
					g_jClassGameCircle = new AndroidJavaClass("com.pelbetia.amazon.GameCircle");
					g_jClassGameCircle.CallStatic("LinkActivity", activity);

					// Replays an InitializeGameCircle request made before the class handle
					// existed.
					if (g_gcLateInit != null)
						InitializeGameCircle(g_gcLateInit.achievements, g_gcLateInit.leaderboards);
				}
			}

            // Set up and make sure we never destroy this object
            DontDestroyOnLoad( gameObject );
		}
		else if( this != g_sharedInstance ) {
            // We don't need two instances of this object
            DestroyImmediate( gameObject );
		}
	}

	// Invoked from the StoreBridge whenever a purchase event occurs
	void OnPurchaseAnswer(string message)
	{
	}

	// Determines if the Android device is actually a kindle
	static byte g_kindleDetectionState = 0xFF; // default value is to detect
	/// <summary>
	/// The Java check runs once and its result is cached: 0xFF means not yet checked, 1 means
	/// Kindle, 0 means anything else.
	/// </summary>
	public static bool IsAvailable()
	{
		if(0xFF == g_kindleDetectionState)
		{
			AndroidJavaClass j_Util = new AndroidJavaClass("com.pelbetia.amazon.Util");
            if (j_Util.CallStatic<bool>("IsKindleFire")){
                g_kindleDetectionState = 1;
            }
            else {
                g_kindleDetectionState = 0;
            }
		}

		return 1 == g_kindleDetectionState;
	}

	///////////////////////////////////////////////////////////////////////////
	// StoreBridge Methods
	//

	// Starts a purchase
	public static bool StartPurchase( string sku, bool async = false ) {
		if ( null != g_jClassStore ) {
			// The second argument is "async" when requested and null otherwise.
			return g_jClassStore.CallStatic< bool >( "StartPurchase", sku, async ? "async" : null );
		}
		return false;
	}

	// Restores user purchases
	public static bool RestorePurchases( bool async = false ) {
		if ( null != g_jClassStore ) {
			return g_jClassStore.CallStatic< bool >( "RestorePurchases", async ? "async" : null );
		}
		return false;
	}

	///////////////////////////////////////////////////////////////////////////
	// GameCircle Methods
	//

	private class GameCircleLateInitializer {
		public bool achievements;
		public bool leaderboards;
		public GameCircleLateInitializer(bool a, bool l)
		{
			achievements = a;
			leaderboards = l;
		}
	}
	
	/// <summary>
	/// Holds a pending GameCircle request while g_jClassGameCircle is null. It is cleared once the
	/// request is sent.
	/// </summary>
	static GameCircleLateInitializer g_gcLateInit = null;
	
	public static void InitializeGameCircle(bool achievements, bool leaderboards)
	{
		if(null != g_jClassGameCircle)
		{
			g_gcLateInit = null;
			g_jClassGameCircle.CallStatic("InitializeWithLinkedActivity", achievements ? "true" : "false", leaderboards ? "true" : "false");
		}
		else
		{
			// Off a Kindle the handle is never created, so the request stays pending and later
			// GameCircle calls return false.
			g_gcLateInit = new GameCircleLateInitializer(achievements, leaderboards);
			Debug.Log("GALDEVEXAmazon: GameCircle will initialize next frame.");
		}
	}
	
	public static bool ReportAchievement( string identifier, float progress )
	{
		if ( null != g_jClassGameCircle ) {
			// Progress is sent as text using the current culture's float formatting.
			return g_jClassGameCircle.CallStatic< bool >( "ReportAchievement", identifier, progress.ToString() );
		}
		return false;
	}
	
	public static bool ShowAchievements()
	{
		if ( null != g_jClassGameCircle ) {
			return g_jClassGameCircle.CallStatic< bool >( "ShowAchievements" );
		}
		return false;
	}
	
	private static GALDEVEXAmazon g_sharedInstance;
	private static AndroidJavaClass g_jClassStore;
	private static AndroidJavaClass g_jClassGameCircle;
}
