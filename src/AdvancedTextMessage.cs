/*
 * At start, fills every TextMesh under this object with the same game text chosen by msg, limited
 * by its text_length.
 */
using UnityEngine;

public class AdvancedTextMessage : MonoBehaviour
{
	public GameMessage msg = new GameMessage( -1,-1,30 );

	// Use this for initialization
	void Start ()
	{
		TextMesh[] meshes = GetComponentsInChildren< TextMesh >();
		foreach( TextMesh tm in meshes )
		{
			tm.text = GameTexts.GetText( msg.list_idx,msg.msg_idx,msg.text_length );
		}
	}
}
