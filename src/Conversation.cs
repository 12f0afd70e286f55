/*
 * Serializable data for branching dialogue: each conversation has a title, an optional sound, and
 * options that complete it, close it or jump to another conversation by index.
 */
using UnityEngine;

[System.Serializable]
public class ConversationOption
{
	public bool complete = false;
	public int conversation = -1;
	public GameMessage button_text = new GameMessage(-1, -1, GameText.POPUP_OK);
}

[System.Serializable]
public class Conversation 
{
	public GameMessage title = new GameMessage(-1, -1, GameText.POPUP_OK);
	public AudioClip sound = null;
	public ConversationOption[] options = new ConversationOption[0];
}
