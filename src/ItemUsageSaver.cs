using UnityEngine;

/// <summary>
/// Joins the item usage counts to Savers.
/// </summary>
public class ItemUsageSaver
{
	public static void Init()
	{
		Savers.Add(ItemUsage.Save, ItemUsage.EraseData, ItemUsage.Uninit);
	}
}
