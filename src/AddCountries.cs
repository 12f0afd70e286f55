/*
 * For each unit of the HUD item at idx, fires the next action not yet placed, marks it placed and
 * removes one HUD item. This repeats until the quantity is used up or every slot is placed.
 * action_placed must be at least as long as items_actions.
 */
using UnityEngine;

public class AddCountries : MonoBehaviour
{
	public EventAction[] items_actions = new EventAction[ 0 ];
	public bool[] action_placed = new bool[ 0 ];



	private void MultipleItems( int idx )
	{
		int n = HudManager.hud.GetItemQuantity( idx );

		int i = 0;
		while( i < n )
		{
			bool placed = false;
			for( int j = 0; j < items_actions.Length; ++j )
			{
				if( action_placed[ j ] )
				{
					continue;
				}

				i ++;
				placed = true;
				action_placed[j ] = true;

				items_actions[ j ].Action();

				HudManager.hud.removeHudItem( idx );

				if( i >= n )
				{
					break;
				}
			}
			// A full pass that finds no free slot ends the loop, so the remaining items stay on
			// the HUD.
			if( !placed )
			{
				break;
			}
		}
	}
}
