/*
 * Checks copper ore in the HUD. More than one runs the correct action and removes every copper ore
 * item; otherwise the wrong action runs.
 */
using UnityEngine;

public class PutOre : MonoBehaviour 
{
	public EventAction correct_quantity;
	public EventAction wrong_quantity;

	void CheckOre()
	{
		if (HudManager.hud.GetItemQuantity(HudItem.COPPER_ORE) > 1)
		{
			correct_quantity.Action();
			while (HudManager.hud.GetItemQuantity(HudItem.COPPER_ORE) > 0)
			{
				HudManager.hud.removeHudItem(HudItem.COPPER_ORE);
			}
		}
		else
		{
			wrong_quantity.Action();
		}
	}
}
