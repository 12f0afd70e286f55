/*
 * Keeps fifty boolean flags per profile in a static array. They are mirrored into the statics
 * array of a GameStatics object that is kept across scene loads. Init must run before Activate,
 * because Activate writes through manager. If the profile's marker key exists, Init loads the
 * flags from storage; otherwise it writes the current flags and creates the marker. Save writes
 * every flag back as 1 or 0, Uninit clears the flags and destroys the object, and EraseData
 * deletes a profile's keys.
 */
using UnityEngine;

public class GameStatics : MonoBehaviour
{
	public static GameStatics manager;
	private const int STATIC_COUNT = 50;
	public bool[] statics = new bool[STATIC_COUNT];

	private static bool[] game_statics = new bool[STATIC_COUNT];
	/// <summary>
	/// Makes a repeated Init do nothing until Uninit resets this flag.
	/// </summary>
	private static bool init = false;

	public static void Init()
	{
		if (init)
			return;

		init = true;
		if (IOUtils.Exists(Profiles.GetCurrentProfileName() + "GameStatics"))
		{
			for (int i = 0; i < STATIC_COUNT; i++)
			{
				int _static =
					IOUtils.ReadInt(Profiles.GetCurrentProfileName() + "GameStatics" + i);
				game_statics[i] = (_static != 0);
			}
		}
		else
		{
			IOUtils.Store(Profiles.GetCurrentProfileName() + "GameStatics", 1);
			for (int i = 0; i < STATIC_COUNT; i++)
			{
				if (game_statics[i])
				{
					IOUtils.Store(Profiles.GetCurrentProfileName() + "GameStatics" + i, 1);
				}
				else
				{
					IOUtils.Store(Profiles.GetCurrentProfileName() + "GameStatics" + i, 0);
				}
			}
		}

		GameObject _gameStatics = new GameObject("GameStatics");
		manager = _gameStatics.AddComponent<GameStatics>();
		DontDestroyOnLoad(_gameStatics);

		for (int i = 0; i < STATIC_COUNT; i++)
			manager.statics[i] = game_statics[i];
	}

	public static void Uninit()
	{
		init = false;
		for (int i = 0; i < STATIC_COUNT; i++)
			game_statics[i] = false;
		if (manager != null)
		{
			Destroy(manager.gameObject);
			manager = null;
		}
	}

	public static void Activate(int idx)
	{
		// Indices outside the range are ignored, so Activate(50) changes nothing.
		if (idx < 0 || idx >= STATIC_COUNT)
		{
			return;
		}
		else
		{
			// This changes only memory; stored values change when Save runs.
			game_statics[idx] = true;
			manager.statics[idx] = true;
		}
	}

	public static bool IsActive(int idx)
	{
		if (idx < 0 || idx >= STATIC_COUNT)
		{
			return false;
		}
		else
		{
			return game_statics[idx];
		}
	}

	public static void EraseData(string profile)
	{
		for (int i = 0; i < STATIC_COUNT; i++)
		{
			IOUtils.Delete(profile + "GameStatics" + i);
		}
		IOUtils.Delete(profile + "GameStatics");
	}

	public static void Save()
	{
		for (int i = 0; i < STATIC_COUNT; i++)
		{
			if (game_statics[i])
			{
				IOUtils.Store(Profiles.GetCurrentProfileName() + "GameStatics" + i, 1);
			}
			else
			{
				IOUtils.Store(Profiles.GetCurrentProfileName() + "GameStatics" + i, 0);
			}
		}
	}
}
