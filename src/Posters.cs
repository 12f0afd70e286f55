using UnityEngine;

/// <summary>
/// Counts the wanted posters the current profile has taken down, stored as "<profile>Posters".
/// </summary>
public class Posters
{
	public static void EraseData(string profile)
	{
		IOUtils.Delete(profile + "Posters");
	}

	public static void AddPoster()
	{
		string key = Profiles.GetCurrentProfileName() + "Posters";
		int count = IOUtils.ReadInt(key) + 1;
		Debug.Log("posters " + count);
		IOUtils.Store(key, count);
	}
}
