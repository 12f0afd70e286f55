using UnityEngine;

/// <summary>
/// Joins the hidden-object scenes to Savers.
/// </summary>
public class HOSaver
{
	public static void Init()
	{
		Savers.Add(HiddenObject.Save, HiddenObject.EraseData, null);
	}
}
