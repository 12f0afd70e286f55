/*
 * Opens a dialogue prefab, feeds it conversations by index from its array, and removes it on close
 * or completion. The static creator points at the open instance so option buttons can reach it.
 * Show must run before Close, because Close uses the dialogue without checking it.
 */
using UnityEngine;

public class ConversationCreator : MonoBehaviour 
{
	[HideInInspector]
	public Dialogue dialogue;
	public EventAction complete_action;
	public GameMessage character = new GameMessage(-1, -1, GameText.DIALOG_CURSOR_NAME);
	
	public static ConversationCreator creator = null;
	
	public Conversation[] conversations = new Conversation[0];
	
	public void SetConversation(int idx)
	{
		// Indexes past the end of the array are ignored; ConversationButton only calls this with
		// non-negative values.
		if (idx < conversations.Length)
		{
			dialogue.SetConversation(conversations[idx]);
		}
	}
	
	public void Show()
	{
		// A non-null dialogue means one is already open, so a second Show does nothing.
		if (dialogue != null) return;
		
		PinchZoom.EnablePinch(false);
		transform.position = new Vector3(0, 0, -200);
		gameObject.layer = LayerMask.NameToLayer("Cursors");
		creator = this;
		if (renderer != null)
		{
			renderer.enabled = true;
		}

		CollidersUtils.UnignoreItems();
		CollidersUtils.StackCollidersDisable();
		Object d_res = Resources.Load("Dialogue");
		if (d_res != null)
		{
			GameObject go = (GameObject)Instantiate(d_res);
			dialogue = go.GetComponent<Dialogue>();
			if (dialogue != null)
			{
				dialogue.SetName(character);
				SetConversation(0);
			}
		}
	}
	
	public void Close()
	{
		dialogue.Stop();
		GameObjectsUtils.DeepDestroy(dialogue.gameObject);
		dialogue = null;
		CollidersUtils.StackCollidersEnable();
		if (renderer != null)
		{
			renderer.enabled = false;
		}
		creator = null;
		PinchZoom.EnablePinch(true);
	}

	public void Complete()
	{
		Close();
		complete_action.Action();
	}
}
