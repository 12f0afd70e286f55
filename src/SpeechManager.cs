/*
 * Shows speech bubbles from one loaded prefab and tracks them for removal. ShowMessage creates a
 * bubble at the given x and y, starts its timer and picks the smallest box that fits the text. It
 * then plays that box's sprite animation, lays out the text and fills every TextMesh with text
 * limited to the box's line size. The returned Message is the key RemoveMessage later uses to
 * destroy the bubble.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeechManager : MonoBehaviour
{
	static Object res = null;
	static List< GameObject >		messages = new List< GameObject >();

	public static void Init()
	{
		if( res == null )
		{
			res = IOUtils.LoadResource( "SpeechDialog" );
		}
		ClearMessages();
	}

	public static Message ShowMessage( int list_idx, int message_idx, float timer, Vector3 pos )
	{
		// Without the prefab, no bubble is made and callers get null.
		if( res == null )
		{
			return null;
		}

		GameObject texts = (GameObject)Instantiate( res );
		texts.transform.localScale = new Vector3( Area.resolution_coeff,
										Area.resolution_coeff, 1 );

		Message message = texts.GetComponentInChildren< Message >();
		if( message != null )
		{
			message.Play( timer );
		}

		texts.transform.position = new Vector3( pos.x, pos.y, texts.transform.position.z ); 

		SpeechDialog dialog = texts.GetComponent< SpeechDialog >();

		string text = GameTexts.GetFullText( list_idx,message_idx );
		
		// find appropriate dailog size
		int dialog_idx = 0;
		// Picks the smallest capacity, dialog_sizes times line_count, that is above the text
		// length. min_dif starts at 1000, so larger capacities never win, and with no fit box 0 is
		// used. For example, capacities 40 and 90 with 50 characters give box 1.
		int min_dif = 1000;
		for( int i = 0; i < dialog.line_count.Length; ++i )
		{
			int size = dialog.dialog_sizes[ i ] * dialog.line_count[ i ];
			if( text.Length < size && min_dif > size )
			{
				min_dif = size;
				dialog_idx = i;
			}
		}

		int box_idx = dialog_idx;
		int text_size = dialog.dialog_sizes[ box_idx ];

		PackedSprite sprite = texts.GetComponentInChildren< PackedSprite >();
		if( sprite != null )
		{
			sprite.PlayAnim( box_idx );
			sprite.gameObject.AddComponent< BoxCollider >();
		}

		Vector3 p = texts.transform.localPosition;
		TextMesh[] meshes = texts.GetComponentsInChildren< TextMesh >();
		// Text height for the default layout; it is 21 on 480-pixel-wide screens.
		float y = 17.5f;
		if( Screen.width == 480 )
		{
			y = 21;
		}
		// Boxes 1 and 2 move the direct child text meshes and shift the whole bubble 20 units
		// left; the others use the default offset.
		switch( box_idx )
		{

		case 1:
			foreach( TextMesh mesh in meshes )
			{
				if( mesh.transform.parent == texts.transform )
				{
					mesh.transform.localPosition = new Vector3( -65,17,-1 );
				}
			}
			p.x -= 20;
			break;
		case 2:
			foreach( TextMesh mesh in meshes )
			{
				if( mesh.transform.parent == texts.transform )
				{
					mesh.transform.localPosition = new Vector3( -50,15,-1 );
				}
			}
			p.x -= 20;
			break;
		default:
			foreach( TextMesh mesh in meshes )
			{
				if( mesh.transform.parent == texts.transform )
				{
					mesh.transform.localPosition = new Vector3( -34,y,-1 );
				}
			}
			break;
		}
		texts.transform.localPosition = p;
		
			
		messages.Add( texts );

		string txt = GameTexts.GetText( list_idx, message_idx ,text_size);// get message with limited length
		foreach( TextMesh mesh in meshes )
		{
			mesh.text = txt;
		}
		
		return message;
	}

	private static void RemoveMessage( int idx )
	{
		if( idx < 0 || idx >= messages.Count )
		{
			return;
		}
		
		GameObject o = messages[ idx ];
		messages.RemoveAt( idx );
		Destroy( o );
	}

	public static void ClearMessages()
	{
		for( int i = 0; i < messages.Count; ++i )
		{
			Destroy( messages[ i ] );
		}
		messages.Clear();
	}

	/// <summary>
	/// Finds the bubble whose child Message is msg and destroys it; an unknown Message does
	/// nothing.
	/// </summary>
	public static void RemoveMessage( Message msg )
	{
		for( int i = 0; i < messages.Count; ++i  )
		{
			GameObject g = messages[ i ];
			if( g.GetComponentInChildren< Message >() == msg )
			{
				RemoveMessage( i );
				return;
			}
		}
	}
	
}
