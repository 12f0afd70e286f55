/*
 * One step of a message chain: the dialog clip, its text, the bubble position and whether the
 * character picture is shown.
 */
using UnityEngine;

[System.Serializable]
public class MessageChain
{
	public AudioClip		sound;

	public GameMessage		msg	= new GameMessage( -1,-1,30 );

	public Vector3			pos;
	public bool				has_character = true;
}
