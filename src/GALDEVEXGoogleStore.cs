using UnityEngine;

/// <summary>
/// Google Play twin of GALDEVEXAmazon: reaches the Java StoreBridge, whose answers come back as
/// messages to this object and go to the listener set by SetPurchaseListener.
/// </summary>
public class GALDEVEXGoogleStore : MonoBehaviour
{
	public enum PurchaseState
	{
		PURCHASED,
		ALREADYOWNED,
		CANCELED,
		NOTOWNED
	}

	public abstract class IPurchaseListener
	{
		public abstract void OnPurchaseAnswer( PurchaseState state );
		public abstract void OnPurchaseRestoreAnswer( PurchaseState state );
	}

	void Awake()
	{
		if ( null == g_sharedInstance ) {
			g_sharedInstance = this;

			// Grab an instance of the current activity
			AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = javaClass.GetStatic< AndroidJavaObject >("currentActivity");

			// Grabs our java class and initializes it with the object its answers go to
			g_jClassStore = new AndroidJavaClass("com.pelbetia.unity3d.google.StoreBridge");
			g_jClassStore.CallStatic("Initialize", activity, gameObject.name);

			// Set up and make sure we never destroy this object
			DontDestroyOnLoad( gameObject );
		}
		else if( this != g_sharedInstance ) {
			// We don't need two instances of this object
			DestroyImmediate( gameObject );
		}
	}

	static PurchaseState ParseState( string message )
	{
		return (PurchaseState)System.Enum.Parse( typeof( PurchaseState ), message );
	}

	// Invoked from the StoreBridge when a purchase ends
	void OnPurchaseAnswer( string message )
	{
		if ( null != g_listener ) {
			g_listener.OnPurchaseAnswer( ParseState( message ) );
		}
	}

	// Invoked from the StoreBridge when a restore ends
	void OnPurchaseRestoreAnswer( string message )
	{
		if ( null != g_listener ) {
			g_listener.OnPurchaseRestoreAnswer( ParseState( message ) );
		}
	}

	public static void SetPurchaseListener( IPurchaseListener listener ) {
		g_listener = listener;
	}

	// Starts a purchase
	public static bool StartPurchase( string sku, bool async = false ) {
		if ( null != g_jClassStore ) {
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

	private static GALDEVEXGoogleStore g_sharedInstance;
	private static AndroidJavaClass g_jClassStore;
	private static IPurchaseListener g_listener;
}
