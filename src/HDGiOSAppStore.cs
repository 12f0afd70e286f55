/*
 * Keeps this object across scene loads and passes its name to the native Initialize. The three
 * externs resolve against code linked into the app itself ("__Internal"), and OnPurchaseAnswer is
 * virtual with an empty body.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class HDGiOSAppStore : MonoBehaviour {
    void Awake() {
        DontDestroyOnLoad( gameObject );
        Initialize( gameObject.name );
    }
    
    public virtual void OnPurchaseAnswer( string message ) {
    }


    [DllImport ("__Internal")]
    public static extern void Initialize( string sender );

    [DllImport ("__Internal")]
    public static extern bool StartPurchase( string item );

    [DllImport ("__Internal")]
    public static extern void RestorePurchases();
}
