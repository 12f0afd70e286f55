using UnityEngine;

public class FoundItems : MonoBehaviour 
{
	public GameMessage msg_found;
	public GameMessage msg_of;

	TextMesh t;
	// Use this for initialization
	void Start () 
	{
		t = GetComponent<TextMesh>();
		
		// Text reads "<found> <count> <of> <max>"; each message is fetched with its own
		// text_length.
		t.text = GameTexts.GetText(msg_found.list_idx, msg_found.msg_idx, msg_found.text_length) + " " + HiddenObject.hidden_object.FoundItems() + " " + GameTexts.GetText(msg_of.list_idx, msg_of.msg_idx, msg_of.text_length) + " " + HiddenObject.hidden_object.MaxItems();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rebuilt every frame so the count follows items as they are found.
		t.text = GameTexts.GetText(msg_found.list_idx, msg_found.msg_idx, msg_found.text_length) + " " + HiddenObject.hidden_object.FoundItems() + " " + GameTexts.GetText(msg_of.list_idx, msg_of.msg_idx, msg_of.text_length) + " " + HiddenObject.hidden_object.MaxItems();
	}
}
