using UnityEngine;

/// <summary>
/// Joins the HUD to Savers: its items, and the gold and objectives shown in it.
/// </summary>
public class HudSaver
{
	public static void Init()
	{
		Savers.Add(Save, EraseData, HudManager.Uninit);
	}

	static void Save()
	{
		HudManager.Save();
		Gold.Save();
		Objectives.Save();
	}

	static void EraseData(string profile)
	{
		Hud.EraseData(profile);
		Gold.EraseData(profile);
		Objectives.EraseData(profile);
	}
}
