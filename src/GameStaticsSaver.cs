using UnityEngine;

/// <summary>
/// Joins GameStatics to Savers.
/// </summary>
public class GameStaticsSaver
{
	public static void Init()
	{
		Savers.Add(Save, GameStatics.EraseData, GameStatics.Uninit);
	}

	/// <summary>
	/// The flags are written only after GameStatics.Init loaded them for this profile.
	/// </summary>
	static void Save()
	{
		if (GameStatics.manager != null)
		{
			GameStatics.Save();
		}
	}
}
