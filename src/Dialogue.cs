/*
 * Dialogue panel that shows the speaker name and the conversation title, fills the option buttons
 * with text and plays the conversation sound, stopping the previous sound when the conversation
 * changes. Buttons beyond the option count are hidden, and options beyond the button count are
 * dropped with a warning.
 */
using UnityEngine;

public class Dialogue : MonoBehaviour 
{
	public GameObject parent_name;
	public GameObject title_text;
	public ConversationButton[] buttons = new ConversationButton[0];

	private Conversation c_conversation = null;
	// Each button's collider height for one line, kept from its first layout.
	private float[] line_heights = null;
	
	public void SetName(GameMessage msg)
	{
		if (parent_name != null)
		{
			TextMesh[] meshes = parent_name.GetComponentsInChildren<TextMesh>();
			foreach (TextMesh mesh in meshes) 
			{
				mesh.text = GameTexts.GetText(msg.list_idx, msg.msg_idx);
			}
		}
	}
	
	public void Stop()
	{
		if (c_conversation != null) AudioManager.StopClip(c_conversation.sound);
	}
	
	public void SetConversation(Conversation conversation)
	{
		if (c_conversation != null) AudioManager.StopClip(c_conversation.sound);
		c_conversation = conversation;

		if (title_text != null)
		{
			TextMesh[] meshes = title_text.GetComponentsInChildren<TextMesh>();
			foreach (TextMesh mesh in meshes) 
			{
				mesh.text = GameTexts.GetText(conversation.title.list_idx, conversation.title.msg_idx);
			}
		}
		
		// All buttons are hidden first, so buttons left over from a longer previous conversation
		// do not stay visible.
		foreach (ConversationButton b in buttons) 
		{
			b.gameObject.SetActiveRecursively(false);
		}

		for (int i = 0; i < conversation.options.Length; ++i)
		{
			if (i >= buttons.Length) 
			{
				Debug.LogWarning("need more buttons");
				break;
			}
			buttons[i].gameObject.SetActiveRecursively(true);
			buttons[i].option = conversation.options[i];
			
			int line_count = 1;
			TextMesh[] meshes = buttons[i].GetComponentsInChildren<TextMesh>();
			foreach (TextMesh mesh in meshes) 
			{
				// GetText also returns the line count for this option's text; if a button has
				// several meshes, the count from the last one is kept.
				mesh.text = GameTexts.GetText(conversation.options[i].button_text.list_idx, conversation.options[i].button_text.msg_idx, 69, out line_count);
			}
			BoxCollider bc = buttons[i].GetComponent<BoxCollider>();
			Vector3 size = bc.size;
			// The scale is applied to the button's one-line height, so reusing a button does not
			// compound earlier growth.
			if (line_heights == null) line_heights = new float[buttons.Length];
			if (line_heights[i] == 0) line_heights[i] = size.y;
			// Example: a stored one-line height of 10 and a three-line option give a collider
			// height of 30.
			size.y = line_heights[i] * line_count;
			bc.size = size;
		}
		
		AudioManager.PlayClip(conversation.sound, GameSound.SoundType.SoundType_Dialog);
	}
}
