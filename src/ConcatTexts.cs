/*
 * At start, builds a TextMesh's text by joining pieces in array order. ConcatTexts joins game
 * texts; ConcatTextsAndNumbers mixes game texts with integers written in decimal.
 */
using UnityEngine;

[RequireComponent( typeof( TextMesh ) )]
public class ConcatTexts : MonoBehaviour
{
	public GameMessage[] msgs = new GameMessage[0];

	// Use this for initialization
	void Start ()
	{
		string text = string.Empty;
		foreach( GameMessage i in msgs )
		{
			text += GameTexts.GetText( i.list_idx,i.msg_idx,i.text_length );
		}
		GetComponent< TextMesh>().text = text;
	}
}


[System.Serializable]
public class ConcatElement
{
	/// <summary>
	/// When set, no_to_text is written instead of msg; for example, 3 followed by a text "apples"
	/// gives "3apples", with no separator added.
	/// </summary>
	public bool is_number;
	public int no_to_text;
	public GameMessage msg = new GameMessage( -1,-1,30 );
}



[RequireComponent( typeof( TextMesh ) )]
public class ConcatTextsAndNumbers : MonoBehaviour
{
	public ConcatElement[] msgs = new ConcatElement[0];

	// Use this for initialization
	void Start ()
	{
		string text = string.Empty;
		foreach( ConcatElement i in msgs )
		{
			if( i.is_number )
			{
				text += i.no_to_text.ToString();
			}
			else
			{
				text += GameTexts.GetText( i.msg.list_idx,i.msg.msg_idx,i.msg.text_length );
			}
		}
		GetComponent< TextMesh>().text = text;
	}
}
