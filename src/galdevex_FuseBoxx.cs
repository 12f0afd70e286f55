/*
 * Starts a FuseAPI session from one persistent object and holds the ad settings that
 * galdevexAndroid reads. Start destroys later copies, subscribes four handlers and then starts the
 * session, and OnDestroy removes the handlers. Received game configuration overwrites fields of
 * the shared fuseConfigParams, and an availability answer of 1 shows an ad.
 */
using UnityEngine;

public class galdevex_FuseBoxx : MonoBehaviour {
	private string logOutput;

public class FuseConfigParameters
{
    public int Ad_StartOnScene;
    public int Ad_Spot1;
    public int Ad_Spot2;
    public int AdFrequency_AdSpot1;
    public int AdFrequency_AdSpot2;

    public FuseConfigParameters()
    {
        // These defaults hold until configuration arrives: ads begin on scene 3, both spots are
        // enabled, postMG shows on every call and postHO on every third.
        Ad_StartOnScene = 3;
        Ad_Spot1 = 1;
        Ad_Spot2 = 1;
        AdFrequency_AdSpot1 = 1;
        AdFrequency_AdSpot2 = 3;
    }
}


    private static galdevex_FuseBoxx m_instance = null; 
    
    /// <summary>
    /// Static, so its values survive scene loads and can be read without an instance.
    /// </summary>
    public static FuseConfigParameters fuseConfigParams = new FuseConfigParameters();
    private void Start ()
    {
        if(m_instance != null) {
            Destroy(gameObject); 
            return;
        }
        
        m_instance = this;
        
        DontDestroyOnLoad ( gameObject );
        
        RegisterActions();

	    Debug.Log ( "----calling startSession from object " + gameObject.name );
	    FuseAPI.StartSession("YOUR_FUSE_APP_ID");

	
    }
    
    private void RegisterActions()
    {
  		FuseAPI.SessionStartReceived += sessionStarted;
		FuseAPI.AdAvailabilityResponse += adAvailabilityResponse;
		FuseAPI.AdWillClose += adWillClose;
       	FuseAPI.GameConfigurationReceived += gameConfigReceived;
 
		logOutput = "Actions registered \n";
    
    }
    
    private void sessionStarted()
	{
		logOutput = "Session started \n";
	}

	/// <summary>
	/// Any value other than 1 only logs isAdAvailable and hasError, then returns.
	/// </summary>
	private void adAvailabilityResponse(int isAdAvailable, int hasError)
	{
		if(isAdAvailable != 1)
		{
			Debug.Log("ad not available: " + isAdAvailable + " error:" + hasError);
			return;
		}

		if (isAdAvailable == 1)
		{
            logOutput = "Ad availability response: isAdAvailable = " + isAdAvailable + ", hasError = " + hasError + "\n";
			FuseAPI.ShowAd ();
		}
	}

	private void adWillClose()
	{
		logOutput = "AdWillClose \n";
	}	
	
	
	private void gameConfigReceived()
	{
       int value;
       // A missing or non-numeric value fails TryParse and leaves the field unchanged; for
       // example, "abc" for AdFrequency_AdSpot2 keeps it at 3.
       if (int.TryParse(FuseAPI.GetGameConfigurationValue("Ad_StartOnScene"), out value)) fuseConfigParams.Ad_StartOnScene = value;
       if (int.TryParse(FuseAPI.GetGameConfigurationValue("Ad_Spot1"), out value)) fuseConfigParams.Ad_Spot1 = value;
       if (int.TryParse(FuseAPI.GetGameConfigurationValue("Ad_Spot2"), out value)) fuseConfigParams.Ad_Spot2 = value;
       if (int.TryParse(FuseAPI.GetGameConfigurationValue("AdFrequency_AdSpot1"), out value)) fuseConfigParams.AdFrequency_AdSpot1 = value;
       if (int.TryParse(FuseAPI.GetGameConfigurationValue("AdFrequency_AdSpot2"), out value)) fuseConfigParams.AdFrequency_AdSpot2 = value;

	}
	
    private void UnRegisterActions()
    {
        FuseAPI.SessionStartReceived -= sessionStarted;
		FuseAPI.AdAvailabilityResponse -= adAvailabilityResponse;
		FuseAPI.AdWillClose -= adWillClose;
		FuseAPI.GameConfigurationReceived -= gameConfigReceived; 
    }
    
    /// <summary>
    /// The handlers are bound to this instance, so a duplicate destroyed in Start removes nothing
    /// from the kept instance.
    /// </summary>
    private void OnDestroy()
    {
        UnRegisterActions();
    }

    private void OnGUI()
    {

	}
}
