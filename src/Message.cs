/*
 * Timed end flag for a shown message. Play schedules End after the given seconds, and either a
 * click or End sets the flag that Ended reports.
 */
using UnityEngine;

public class Message : MonoBehaviour
{
	public int display_length;

	public const float DISPLAY_TIME = 4.0f;

	private bool ended;

	private void InputClick()
	{
		ended = true;
	}

	public void Play( float timer )
	{
		Invoke( "End",timer );
	}

	public void End()
	{
		ended = true;
	}

	public bool Ended()
	{
		return ended;
	}
}
