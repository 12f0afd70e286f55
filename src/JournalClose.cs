/*
 * Button that closes the journal through JournalManager when pressed.
 */
using UnityEngine;

public class JournalClose : Button 
{
	protected override void Action()
	{
        JournalManager.Close();
	}
}
