using UnityEngine;

/// <summary>
/// Keeps whether its object is on across visits of a location: the state is stored when the
/// location is left (a scene change is under way) under "<profile><level>GameData<path>", and put
/// back when the object starts on a later visit (after a zoom window has shown its children).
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
		}
	}
}
