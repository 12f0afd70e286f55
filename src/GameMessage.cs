/*
 * A serializable reference to a game text: a list index, a message index and a length, which
 * defaults to 30 with the two-argument constructor.
 */
using UnityEngine;

[System.Serializable]
public class GameMessage
{
	public int			list_idx	= -1;
	public int			msg_idx		= -1;
	public int			text_length	= 30;

	public GameMessage( int list, int msg ) : this( list, msg, 30 )
	{
	}

	public GameMessage( int list, int msg, int length )
	{
		list_idx = list;
		msg_idx = msg;
		text_length = length;
	}
}
