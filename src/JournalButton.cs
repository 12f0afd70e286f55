/*
 * Button that opens the journal through JournalManager when pressed.
 */
using UnityEngine;

public class JournalButton : Button 
{
	protected override void Action()
	{
        JournalManager.Open();
	}
}
