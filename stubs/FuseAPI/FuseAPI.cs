// Stands in for the FuseBoxx ad SDK. The ad service shows no ad to this player: a session starts,
// no ad is ever available, and the server holds no configuration values.
using System;

public class FuseAPI
{
#pragma warning disable 0067 // AdWillClose and GameConfigurationReceived never come: no ad, no configuration.
	public static event Action SessionStartReceived;
	public static event Action<int, int> AdAvailabilityResponse;
	public static event Action AdWillClose;
	public static event Action GameConfigurationReceived;
#pragma warning restore 0067

	public static void StartSession(string app_id)
	{
		if (SessionStartReceived != null) SessionStartReceived();
	}

	/// <summary>
	/// Answers "not available, no error".
	/// </summary>
	public static void CheckAdAvailable()
	{
		if (AdAvailabilityResponse != null) AdAvailabilityResponse(0, 0);
	}

	public static void ShowAd()
	{
	}

	public static string GetGameConfigurationValue(string key)
	{
		return null;
	}

	public static void RegisterEvent(string name, string param_name, string param_value, string variable_name, double variable_value)
	{
	}
}
