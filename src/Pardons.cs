using UnityEngine;

/// <summary>
/// The five pardons a profile can find, stored as "<profile>Pardon<idx>". A new one shows the
/// "FoundPardon" popup with the count so far.
/// </summary>
public class Pardons
{
	public const int MAX_PARDONS = 5;
	/// <summary>
	/// Seconds the popup stays.
	/// </summary>
	const float SHOW_TIME = 3f;

	public static void EraseData(string profile)
	{
		for (int i = 0; i < MAX_PARDONS; i++)
		{
			IOUtils.Delete(profile + "Pardon" + i);
		}
	}

	public static void AddPardon(int idx)
	{
		if (idx < 0 || idx >= MAX_PARDONS)
			return;
		string profile = Profiles.GetCurrentProfileName();
		if (IOUtils.Exists(profile + "Pardon" + idx))
			return;

		IOUtils.Store(profile + "Pardon" + idx, 1);
		int found = 0;
		for (int i = 0; i < MAX_PARDONS; i++)
		{
			if (IOUtils.Exists(profile + "Pardon" + i))
				found++;
		}
		Debug.Log("pardon " + idx + " found, " + found + " of " + MAX_PARDONS);

		Object res = IOUtils.LoadResource("FoundPardon");
		if (res != null)
		{
			GameObject go = (GameObject)Object.Instantiate(res);
			FoundPardon popup = go.GetComponent<FoundPardon>();
			if (popup != null)
				popup.Begin(idx, found - 1, MAX_PARDONS);
			Object.Destroy(go, SHOW_TIME);
		}
	}
}
