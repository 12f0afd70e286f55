/*
 * Plays a list of dialog steps in a coroutine. Each step shows a speech bubble through
 * SpeechManager for the length of its clip, plays the clip and waits until the bubble ends.
 * Running handlers are kept in a static list so only the first one plays while the others wait.
 * Each handler destroys its own object when done; Stop or Clear ends the current bubble early and
 * skips the remaining steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MessageChainHandler : MonoBehaviour
{
	static List< MessageChainHandler > chains = new List< MessageChainHandler >();

	public List< MessageChain > message_chains = new List< MessageChain >();

	private bool force_stop = false;

	static Collider msg_collider = null;

	public static bool IsActive()
	{
		return chains.Count > 0;
	}

	public static void Clear()
	{
		foreach( MessageChainHandler mch in chains )
		{
			mch.force_stop = true;
			if( mch != null )
			{
				Destroy( mch.gameObject );
			}
		}
		chains.Clear();
	}

	public static Collider GetCollider()
	{
		return msg_collider;
	}

	public void Stop()
	{
		force_stop = true;
	}

	public void Process()
	{
		StartCoroutine( StartMessages() );
	}

	IEnumerator StartMessages()
	{
		chains.Add( this );
		foreach( MessageChain msg in message_chains )
		{
			if( force_stop )
			{
				break;
			}
			// A step whose clip is already playing is skipped.
			if( AudioManager.IsPlaying( msg.sound ) )
			{
				continue;
			}

			// Handlers play in the order Process was called; a later one polls every 0.1 s until
			// it is first.
			while( chains.Count > 1 && chains[0] != this )
			{
				yield return new WaitForSeconds( 0.1f );
			}

			if( msg.has_character )
			{
				AbilityPictures.Show( null,0,false,true );

				while( !AbilityPictures.Showing() )
				{
					yield return new WaitForSeconds( 0.1f );
				}
			}

			float time = msg.sound.length;
			Message message = SpeechManager.ShowMessage( msg.msg.list_idx,msg.msg.msg_idx,time, msg.pos );
			// The newest bubble's collider is what GetCollider returns.
			msg_collider = message.GetComponentInChildren< BoxCollider >();
			name = msg.sound.name;
			AudioManager.PlayClip( msg.sound, GameSound.SoundType.SoundType_Dialog, false ); 
			while( !message.Ended() )
			{
				if( force_stop )
				{
					message.End();
				}
				yield return new WaitForSeconds( 0.1f );
			}
			SpeechManager.RemoveMessage( message );
			AudioManager.StopClip( msg.sound );

			AbilityPictures.Hide();
		}

		chains.Remove( this );
		Destroy( gameObject );
		yield break;
	}
	
}
