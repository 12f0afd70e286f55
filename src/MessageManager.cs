/*
 * Shows short hint texts at the pointer from a single loaded prefab. ShowMessage rejects an
 * unknown colour, empty text or a repeat of the newest hint. It then creates the hint, scales it,
 * places it on the given layer at the pointer and starts its timer. Only the newest hint is kept;
 * Update removes an ended hint and may show the next buffered request. Init loads the prefab once
 * and clears all state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageManager : MonoBehaviour
{
	const int wrong_msg_min_idx = 2;
	const int wrong_msg_max_idx = 8;
	const int wrong_msg_list = 1;
	const int MAX_MESSAGES = 1;

	static float BASE_POS;

	static int msg_display_type = 0;

	/// <summary>
	/// Prefabs by colour. Init adds only the one resource, so colour 0 is the only valid index, and
	/// only if it loaded.
	/// </summary>
	static List< Object >		res = null;

	static List< GameObject > 	messages = new List< GameObject >();

	static List< int >			messages_buffer_list = new List< int >();
	static List< int >			messages_buffer_idx = new List< int >();
	static List< int >			color_buffer = new List< int >();
	static List< float >		timer_buffer = new List< float >();
	static List< string >		layer_list = new List< string >();

	public static void Init()
	{
		if( res == null )
		{
			res = new List< Object >();

			Object line = IOUtils.LoadResource( "Message" );
			if( line != null )
			{
				res.Add( line );
			}
		}
		Clear();
	}

	public static void ShowMessage( int list_idx, int msg_idx )
	{
		ShowMessage( list_idx, msg_idx, 0, Message.DISPLAY_TIME, "ZoomTop" );
	}

	public static void ShowMessage( int list_idx, int msg_idx, int color, float timer, 
									string layer )
	{
		if( res == null )
		{
			return;
		}
		// color indexes res, so any value outside it shows nothing.
		if( color < 0 || color >= res.Count )
		{
			return;
		}
		string msg = GameTexts.GetFullText( list_idx, msg_idx );

		if( msg == string.Empty )
		{
			return;
		}


		string current = string.Empty;
		if( messages.Count > 0 )
		{
			current = messages[ messages.Count - 1 ].GetComponentInChildren< TextMesh >().text;
		}
		// The same text as the newest hint (its wrapped lines joined again) is not shown again, so
		// repeated clicks do not stack duplicates.
		if( msg == current.Replace( "\n", " " ) )
		{
			return;
		}

		GameObject texts = (GameObject)Instantiate( res[ color ] );
		texts.transform.localScale = new Vector3(Area.resolution_coeff,Area.resolution_coeff, 1 );

		Message message = texts.GetComponent< Message >();
		// The full text is used for the checks above; the shown text is fetched again, limited to
		// the prefab's display_length.
		msg = GameTexts.GetText( list_idx,msg_idx, message.display_length );

		// Display type 1 clears all existing hints before the new one is added.
		if( msg_display_type == 1 && messages.Count > 0 )
		{
			Clear();
		}

		int l = LayerMask.NameToLayer( layer );
		GameObjectsUtils.DeepSetLayer( texts, l );

		message.Play( timer );

		// The pointer is mapped through the camera that draws this layer. z keeps the prefab's
		// depth and x is clamped to -90..90, so a pointer at world x 120 puts the hint at 90.
		Vector3 mouse = InputManager.position;
		Camera camera = GameObjectsUtils.FindCamera( l );
		mouse = camera.ScreenToWorldPoint( mouse );
		mouse.z = texts.transform.position.z;
		if( mouse.x < -90 )
		{
			mouse.x = -90;
		}
		if( mouse.x > 90 )
		{
			mouse.x = 90;
		}

		texts.transform.position = mouse;
		// BASE_POS takes the new hint's y at the pointer and is what RemoveMessage restacks to.
		BASE_POS = texts.transform.localPosition.y;
		texts.GetComponentInChildren< TextMesh >().text = msg;

		messages.Add( texts );

		// Trims the list to the newest hint by removing index 0 until one remains.
		while( messages.Count > 1 )
		{
			RemoveMessage( 0 );
		}
	}

	public static void ShowWrongMessage()
	{
		// Random.Range with ints excludes the maximum, so the index is 2 to 7 in list 1.
		int msg_idx = Random.Range( wrong_msg_min_idx, wrong_msg_max_idx );
		ShowMessage( wrong_msg_list, msg_idx, 0, Message.DISPLAY_TIME, "ZoomTop" );
	}

	/// <summary>
	/// Out-of-range indices do nothing. The remaining hints are restacked 15 units apart downward
	/// from BASE_POS, e.g. index 2 lands at BASE_POS - 30.
	/// </summary>
	private static void RemoveMessage( int idx )
	{
		if( idx < 0 || idx >= messages.Count )
		{
			return;
		}

		GameObject o = messages[ idx ];
		messages.RemoveAt( idx );
		Destroy( o );

		for( int j = 0; j < messages.Count; ++j )
		{
			Vector3 p = messages[ j ].transform.position;
			p.y = BASE_POS - j * 15;
			messages[ j ].transform.position = p;
		}
	}

	public static void Clear()
	{
		for( int i = 0; i < messages.Count; ++i )
		{
			Destroy( messages[ i ] );
		}
		messages.Clear();

		messages_buffer_list.Clear();
		messages_buffer_idx.Clear();
		color_buffer.Clear();
		timer_buffer.Clear();
	}

	public static void Update ()
	{
		// Only the first ended hint is handled per call; the loop breaks because removal changes
		// the list.
		for( int j = 0; j < messages.Count; ++j )
		{
			GameObject o = messages[ j ];
			Message m = o.GetComponent< Message >();
			if( m.Ended() )
			{
				RemoveMessage( j );

				// The queued request at the head of the parallel buffer lists is shown, then
				// dropped from each list.
				if( messages_buffer_list.Count > 0 )
				{
					ShowMessage( messages_buffer_list[ 0 ], messages_buffer_idx[ 0 ], color_buffer[ 0 ], timer_buffer[ 0 ],
									layer_list[ 0 ] );
					messages_buffer_list.RemoveAt( 0 );
					messages_buffer_idx.RemoveAt( 0 );
					color_buffer.RemoveAt( 0 );
					timer_buffer.RemoveAt( 0 );
				}
				break;
			}
		}
	}
}
