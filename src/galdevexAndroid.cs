/*
 * Keeps the game's purchase and ad-point state and decides when to request an interstitial. Start
 * makes one persistent instance and seeds the flags from GoogleInAppPurchase.demo_google and a
 * PlayerPrefs key. Scenes report entry and exit, and entering the configured start scene persists
 * the ad point. showInterstitial counts calls per spot against galdevex_FuseBoxx.fuseConfigParams
 * and asks FuseAPI for an ad when the count is reached and the game is unpaid.
 */
using UnityEngine;
using System;

public class galdevexAndroid : MonoBehaviour {
    private static galdevexAndroid m_instance = null; 
    private const string k_reachedAdPoint = "HAS_REACHED_ADD_SCENE";
	public static bool needInterstiatialAfterAquisition = false;

    private static bool s_isPurchased = false;
    private static bool s_addReached = false;
    
    private static int spot1Counter = 0;
    private static int spot2Counter = 0;
    
    private static int currentScene = 0; //to debug

    public enum AdSposts {
        postHO_adSpot=0,
        postMG_adSpot=1,
    };

    void onCreate () {
    }
    
    void Start ()
    {
        // A later copy destroys its own object, so the first instance keeps the state.
        if(m_instance != null)
        {
            Destroy(gameObject);                
            return;
        }
        
        m_instance = this;
        
        if(GoogleInAppPurchase.demo_google == 1){
        	s_isPurchased = true;
        }
        
        // Only the key's presence matters; setAddPointReached stores 1 under it.
        if ( PlayerPrefs.HasKey (k_reachedAdPoint) ) {
            s_addReached = true;
        }
        DontDestroyOnLoad ( this );
    }

   
    void Update ()
    {
       
    }
    
    public static bool needRatingButton() {
        return true;
    }
    
    //need paywall
    public static bool needPaywall() {
        // Stays true until setGamePurchased runs, or until a demo_google of 1 at Start marks the
        // game as bought.
        return !isPurchased();
    }
    
    public static bool needAchievements() {
        return false;
    }
    
    public static bool isPurchased() {
        
        return s_isPurchased;
    }
   
    public static void setGamePurchased() {
        s_isPurchased = true;
        GoogleInAppPurchase.demo_google = 1;
    }
    
    public static bool isAddPointReached() {
        return s_addReached;
    }
    
    public static void setAddPointReached() {
        s_addReached = true;
        
        PlayerPrefs.SetInt(k_reachedAdPoint, 1);
    }

    
    public static void startPurchasing()
    {
       
    }
   
    public static void startCheckingPurchase()
    {
       
    }
    
    public static void showAchievements() {
       
    }

   
    
    public static void showRatingDialog() {
      
    }
    
    
   
    
    /// <summary>
    /// A spot whose Ad_Spot value is 0 returns without counting. Otherwise its counter rises on
    /// each call and resets when it reaches the frequency, so with the default AdFrequency_AdSpot2
    /// of 3, postHO passes on the 3rd, 6th and later multiples. postMG uses Ad_Spot1 and
    /// AdFrequency_AdSpot1, and the counters advance even for a purchased game.
    /// </summary>
    public static void showInterstitial(AdSposts adSpot) {
        
        Debug.Log("ShowInterstitial");
        
        
        needInterstiatialAfterAquisition = false;
        if ( adSpot == AdSposts.postMG_adSpot ) {
            if(galdevex_FuseBoxx.fuseConfigParams.Ad_Spot1 == 0)
                return;
            
            spot1Counter ++;
            if(spot1Counter < galdevex_FuseBoxx.fuseConfigParams.AdFrequency_AdSpot1)
                return;
            else
                spot1Counter = 0;
        }
        
        if ( adSpot == AdSposts.postHO_adSpot ) {
            if(galdevex_FuseBoxx.fuseConfigParams.Ad_Spot2 == 0)
                return;
            spot2Counter ++ ;
            if(spot2Counter < galdevex_FuseBoxx.fuseConfigParams.AdFrequency_AdSpot2)
                return;
            else
                spot2Counter = 0;
        }

        // Only the availability check is made here; galdevex_FuseBoxx.adAvailabilityResponse calls
        // ShowAd when the answer is 1.
        if ( !s_isPurchased) {
            FuseAPI.CheckAdAvailable();
        }

    }
    
    // Important scene managment functions, use them!
    public static void registerSceneEntered(int idx) {
    	
    	Debug.Log(">>>>>>>>>>>>> registering entry to scene " + idx + "probably named " + Application.loadedLevelName);
	   
	   // Stored so registerSceneExit can compare the exiting index with the last one entered.
	   currentScene = idx; //to have a sense over the accuracy of current scene estimation

        //i'm starting ads in the middle of the game
        if ( idx == galdevex_FuseBoxx.fuseConfigParams.Ad_StartOnScene ) {
            setAddPointReached();
        }
        // Every entered scene is reported as a FuseAPI event that carries its index as a string.
        FuseAPI.RegisterEvent("Puzzle Complete", 
                      "Puzzle Number",
                      idx+string.Empty,
                      "half",
                      0.5);
           
    }
    
    public static void registerSceneExit(int idx) {
         Debug.Log("<<<<<<<<<< exit from scene " + idx + "probably named " + Application.loadedLevelName);
    	 if ( currentScene != idx ) {
    	    Debug.Log("mismatch!!!!");
    	 }
    }

    
    /// <summary>
    /// Calls the static Java method named by name on UnityPlayer with one string argument; any
    /// exception is logged and swallowed.
    /// </summary>
    public static void CallAndroidFunction(string name, string param) {
        try {
			AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			if ( cls_UnityPlayer == null ) {
                Debug.Log ( "getting class com.unity3d.player.UnityPlayer returns null!!!!" );
                return;
            }
	        cls_UnityPlayer.CallStatic ( name, param );
		} catch ( System.Exception e ) {
            Debug.Log ( "exception "+e.Message );
		}
    }
    
    
    void OnEnable()
    {
       
    }
    
    void OnDisable()
    {
    }
}
