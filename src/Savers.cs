using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Saves, unloads and erases the data of every system that joined through its Saver class
/// (GameStaticsSaver, HOSaver, HudSaver, HintsManagerSaver, ItemUsageSaver). SceneTransition saves
/// before each scene change; the kept object also saves when the application pauses or quits.
/// </summary>
public class Savers : MonoBehaviour
{
	public delegate void SaverCall();
	public delegate void EraseCall(string profile);

	static Savers savers = null;
	static List<SaverCall> save_calls = new List<SaverCall>();
	static List<SaverCall> uninit_calls = new List<SaverCall>();
	static List<EraseCall> erase_calls = new List<EraseCall>();

	public static void Init()
	{
		if (savers != null)
			return;

		GameObject go = new GameObject("Savers");
		DontDestroyOnLoad(go);
		savers = go.AddComponent<Savers>();
	}

	/// <summary>
	/// Joins a system once; uninit may be null.
	/// </summary>
	public static void Add(SaverCall save, EraseCall erase, SaverCall uninit)
	{
		if (save_calls.Contains(save))
			return;
		save_calls.Add(save);
		erase_calls.Add(erase);
		if (uninit != null)
		{
			uninit_calls.Add(uninit);
		}
	}

	public static void Save()
	{
		Debug.Log("save game");
		foreach (SaverCall save in save_calls)
		{
			save();
		}
	}

	/// <summary>
	/// Unloads the game systems, so the next game scene loads them again for the current profile.
	/// </summary>
	public static void Uninit()
	{
		foreach (SaverCall uninit in uninit_calls)
		{
			uninit();
		}
	}

	public static void EraseData(string profile)
	{
		Debug.Log("erase profile " + profile);
		foreach (EraseCall erase in erase_calls)
		{
			erase(profile);
		}
		// The keys of the parts that keep no saver of their own.
		SaveGameManager.EraseData(profile);
		JournalManager.EraseData(profile);
		Achievements.EraseData(profile);
		Posters.EraseData(profile);
		Pardons.EraseData(profile);
		Archery.EraseData(profile);
		GameDataSaver.EraseData(profile);
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			Save();
		}
	}

	void OnApplicationQuit()
	{
		Save();
	}
}
