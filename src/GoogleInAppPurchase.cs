/*
 * On Awake, registers a listener with GALDEVEXGoogleStore that records an unlock. Both the
 * purchase and restore answers treat PURCHASED and ALREADYOWNED alike: they set demo_google to 1
 * and store 1 under unlocked_google through IOUtils, while other states are only logged.
 */
using UnityEngine;

[RequireComponent (typeof (GALDEVEXGoogleStore))]
public class GoogleInAppPurchase : MonoBehaviour {

    public static string unlocked_google = "HAS_PURCHASED_RQ";
    /// <summary>
    /// Stays 0 until a purchase is confirmed in this run. galdevexAndroid.Start reads it to set its
    /// purchased flag, and setGamePurchased writes it.
    /// </summary>
    public static int demo_google = 0;

    void Awake () {
        GALDEVEXGoogleStore.SetPurchaseListener ( new PurchaseListener () );
    }

    public class PurchaseListener : GALDEVEXGoogleStore.IPurchaseListener {
        public override void OnPurchaseAnswer ( GALDEVEXGoogleStore.PurchaseState state ) {
            Debug.Log ( "OnPurchaseAnswer()" + state );
            if ( state == GALDEVEXGoogleStore.PurchaseState.PURCHASED ||
                 state == GALDEVEXGoogleStore.PurchaseState.ALREADYOWNED ) {
                demo_google = 1;
                IOUtils.Store ( unlocked_google, 1 );
            }
        }
    
        public override void OnPurchaseRestoreAnswer ( GALDEVEXGoogleStore.PurchaseState state ) {
            Debug.Log ( "OnPurchaseRestoreAnswer()" + state );
            if ( state == GALDEVEXGoogleStore.PurchaseState.PURCHASED ||
                 state == GALDEVEXGoogleStore.PurchaseState.ALREADYOWNED ) {
                demo_google = 1;
                IOUtils.Store ( unlocked_google, 1 );
            }
        }
    }
}
