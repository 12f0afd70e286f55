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
		
		// Text reads "<found> <count> <of> <max>"; each message is fetched with 30 as the third
		// argument.
		t.text = GameTexts.GetText(msg_found.list_idx, msg_found.msg_idx, 30) + " " + HiddenObject.hidden_object.FoundItems() + " " + GameTexts.GetText(msg_of.list_idx, msg_of.msg_idx, 30) + " " + HiddenObject.hidden_object.MaxItems();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rebuilt every frame so the count follows items as they are found.
		t.text = GameTexts.GetText(msg_found.list_idx, msg_found.msg_idx, 30) + " " + HiddenObject.hidden_object.FoundItems() + " " + GameTexts.GetText(msg_of.list_idx, msg_of.msg_idx, 30) + " " + HiddenObject.hidden_object.MaxItems();
	}
}
