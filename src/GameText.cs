using UnityEngine;

/// <summary>
/// Line lengths (characters before a text wraps) of the text boxes that Conversation and
/// ConversationCreator fill; GameMessage takes them as its text_length.
/// </summary>
public class GameText
{
	/// <summary>
	/// A popup's title and its OK button.
	/// </summary>
	public const int POPUP_OK = 30;
	/// <summary>
	/// The speaker's name on the dialogue cursor.
	/// </summary>
	public const int DIALOG_CURSOR_NAME = 20;
}
