using UnityEngine;

/// <summary>
/// Keeps whether its object is on across visits of a location: the state is stored when the
/// location is left (a scene change is under way) under "<profile><level>GameData<path>", and put
/// back when the object starts on a later visit (after a zoom window has shown its children).
/// Each stored key is listed under "<profile>GameDataKeys", so the profile's erase can find them.
/// </summary>
public class GameDataSaver : MonoBehaviour
{
	string key;

	void Awake()
	{
		key = Profiles.GetCurrentProfileName() + Application.loadedLevel + "GameData" +
			GameObjectsUtils.CreateFullPath(gameObject);
	}

	void Start()
	{
		if (IOUtils.Exists(key) && IOUtils.ReadInt(key) == 0)
		{
			gameObject.active = false;
		}
	}

	void OnDestroy()
	{
		// Only leaving the location saves; a removed component or object saves nothing.
		if (SceneTransition.Loading())
		{
			IOUtils.Store(key, gameObject.active ? 1 : 0);
			string keys = IOUtils.ReadString(Profiles.GetCurrentProfileName() + "GameDataKeys");
			if (!keys.Contains(key + "|")) IOUtils.Store(Profiles.GetCurrentProfileName() + "GameDataKeys", keys + key + "|");
		}
	}

	public static void EraseData(string profile)
	{
		foreach (string key in IOUtils.ReadString(profile + "GameDataKeys").Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			IOUtils.Delete(key);
		}
		IOUtils.Delete(profile + "GameDataKeys");
	}
}
