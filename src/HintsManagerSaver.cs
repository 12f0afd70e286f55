using UnityEngine;

/// <summary>
/// Joins the hint jar to Savers.
/// </summary>
public class HintsManagerSaver
{
	public static void Init()
	{
		Savers.Add(Save, JarHint.EraseData, null);
	}

	/// <summary>
	/// The jar is the HUD's hint button and reads its counts on wake, so they are written only
	/// while the HUD is loaded.
	/// </summary>
	static void Save()
	{
		if (HudManager.hud != null)
		{
			JarHint.Save();
		}
	}
}
