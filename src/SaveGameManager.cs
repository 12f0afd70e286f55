using UnityEngine;

/// <summary>
/// Remembers which locations a profile has entered, under "<profile>SaveGame<scene>". The scene
/// number is the one ExitScene names, one below the level it loads.
/// </summary>
public class SaveGameManager
{
	public static void SaveGame(string profile, int scene)
	{
		IOUtils.Store(profile + "SaveGame" + scene, 1);
	}

	/// <summary>
	/// Scenes 0 to MAX_SCENES - 1 are erased.
	/// </summary>
	const int MAX_SCENES = 30;

	public static void EraseData(string profile)
	{
		for (int i = 0; i < MAX_SCENES; i++)
		{
			IOUtils.Delete(profile + "SaveGame" + i);
		}
	}

	public static bool SaveGameExists(string profile, int scene)
	{
		return IOUtils.Exists(profile + "SaveGame" + scene);
	}
}
