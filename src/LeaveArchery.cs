/*
 * Button that closes aiming mode and deselects the current ability.
 */
using UnityEngine; 

public class LeaveArchery : Button
{
	protected override void Action()
	{
   		Abilities.UnselectAbility();
		ArcheryMode.Set(false, true, false);
	}
}
