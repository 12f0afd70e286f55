using UnityEngine;

/// <summary>
/// Achievements of the current profile, kept under "<profile>Achievement<id>" and reported once
/// each to the platform's service (GameCircle on a Kindle).
/// </summary>
public class Achievements
{
	/// <summary>
	/// Ids 30 and 31 are the hidden-object rounds finished without a hint (HiddenObject).
	/// </summary>
	public enum ID
	{
		GOLD_2500 = 20,
		GOLD_CACHE_5 = 21,
		GOLD_CACHE_15 = 22,
		GOLD_CACHE_ALL = 23
	}

	const int MAX_ID = 40;

	static bool init = false;

	public static void EraseData(string profile)
	{
		for (int i = 0; i < MAX_ID; i++)
		{
			IOUtils.Delete(profile + "Achievement" + i);
		}
	}

	public static void Init()
	{
		if (init)
			return;
		init = true;
		GALDEVEXAmazon.InitializeGameCircle(true, false);
	}

	public static void Report(ID id)
	{
		Report((int)id);
	}

	/// <summary>
	/// A second report of the same achievement does nothing.
	/// </summary>
	public static void Report(int id)
	{
		string key = Profiles.GetCurrentProfileName() + "Achievement" + id;
		if (IOUtils.Exists(key))
			return;

		Debug.Log("achievement " + id + " unlocked");
		IOUtils.Store(key, 1);
		GALDEVEXAmazon.ReportAchievement(id.ToString(), 100f);
	}
}
