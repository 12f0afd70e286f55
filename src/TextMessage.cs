/*
 * At start, sets the required TextMesh to the game text named by msg, limited by its text_length.
 */
using UnityEngine;

[RequireComponent( typeof( TextMesh ) )]
public class TextMessage : MonoBehaviour
{
	public GameMessage msg = new GameMessage( -1,-1,30 );

	// Use this for initialization
	void Start ()
	{
		string text = GameTexts.GetText( msg.list_idx,msg.msg_idx,msg.text_length );
		GetComponent< TextMesh>().text = text;
	}
}
