/*
 * Sends the chosen option to the open ConversationCreator. The complete flag takes priority over
 * the index, and a negative index closes the dialogue.
 */
using UnityEngine;

public class ConversationButton : Button 
{
	[HideInInspector]
	public ConversationOption option = null;
	
	protected override void Action()
	{
		if (option != null)
		{
			if (option.complete)
			{
				ConversationCreator.creator.Complete();
			}
			else 
			{
				if (option.conversation < 0)
				{
					ConversationCreator.creator.Close();
				}
				else
				{
					ConversationCreator.creator.SetConversation(option.conversation);
				}
			}
		}
	}
}
