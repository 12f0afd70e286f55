/*
 * On close, unselects the current ability and calls ArcheryMode.Set with fixed flags.
 */
using UnityEngine;

public class CrowsMinigame : Minigame
{
	protected override void MinigameStart()
	{

	}

	protected override void MinigameClose()
    {
		Abilities.UnselectAbility();
		ArcheryMode.Set( false, true, false );
    }
}
