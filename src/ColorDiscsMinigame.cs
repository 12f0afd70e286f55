/*
 * Runs a colour disc puzzle. Each RotationDisc holds four colour indices, one per quarter, and
 * each index picks a ColorPool whose four prefabs draw those quarters. MinigameStart spawns the
 * quarter objects under one parent, a click calls Rotate, and MinigameUpdate turns that disc a
 * quarter turn, shifts its colours, rebuilds its objects and syncs the shared quarters with disc
 * 0. Input colliders stay disabled from Rotate until the turn ends. The puzzle finishes when every
 * disc with a solution matches it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ColorPool
{
	public GameObject[] 	pool_obj = new GameObject[ 4 ];
}

public class ColorDiscsMinigame : Minigame
{
	public List< RotationDisc > 	discs = new List< RotationDisc >();

	public ColorPool[]		pool = new ColorPool[ 0 ];

	public EventAction		correct_rotation;

	public float			speed = 300;

	public AudioClip		rotate_sound;

	public GameObject		creation_parent;

	private GameObject		parent_discs;

	private RotationDisc	rotating;

	public bool				done;

	protected override void MinigameStart()
	{
		if( done )
		{
			return;
		}

		// Every spawned quarter goes under this one parent, so closing, skipping or solving can
		// destroy them all in one call.
		parent_discs = new GameObject( "parent" );
		parent_discs.transform.localPosition = new Vector3( 0, 0, -100f );
		parent_discs.layer = gameObject.layer;
		
		// The templates are hidden; each clone is activated explicitly after Instantiate.
		foreach( ColorPool c in pool )
		{
			foreach( GameObject g in c.pool_obj )
			{
				g.active = false;
			}
		}
		for( int i = 0; i < discs.Count; ++i )
		{
			discs[ i ].minigame = this;

			for( int j = 0; j < 4; ++j )
			{
				// colors[j] picks the pool and j picks the quarter prefab. The clone takes the
				// disc's x and y but keeps the prefab's z for depth.
				ColorPool cp = pool[ discs[ i ].colors[ j ] ];
				GameObject go = (GameObject)Instantiate( cp.pool_obj[ j ] );
				go.transform.parent = parent_discs.transform;
				go.gameObject.active = true;
				Vector3 pos = discs[ i ].transform.localPosition;
				go.transform.localPosition = new Vector3( pos.x, pos.y,cp.pool_obj[ j ].transform.localPosition.z );
				discs[ i ].objects[ j ] = go;
			}
		}

		// Disc 0's quarters are covered by its neighbours' facing quarters, so its own copies
		// start hidden.
		for( int j = 0; j < 4; ++j )
		{
			discs[ 0 ].objects[ j ].renderer.enabled = false;

		}
		rotating = null;

		// If the minigame has a ZoomCamera child, its orthographic size and height are set for
		// this board.
		Transform t = transform.FindChild( "ZoomCamera" );
		if( t != null )
		{
			Camera c = t.GetComponent< Camera >();
			if( c != null )
			{
				c.orthographicSize = 60f;
				c.transform.localPosition = new Vector3( 0, -8f, c.transform.localPosition.z );
			}
		}

	}

	protected override void MinigameUpdate()
	{
		if( done )
		{
			return;
		}
		if( rotating != null )
		{
			// While disc 0 turns, its own quarters are shown. Each neighbour's overlapping quarter
			// is hidden; that is the index k whose link points back to disc 0.
			if( rotating == discs[ 0 ] )
			{
				for( int j = 0; j < 4; ++j )
				{
					rotating.objects[ j ].renderer.enabled = true;

					int k = 0;
					for( k = 0; k < rotating.neighbour[ j ].neighbour.Length; ++k  )
					{
						if( rotating.neighbour[ j ].neighbour[ k ] == rotating )
						{
							break;
						}
					}
					rotating.neighbour[ j ].objects[ k ].renderer.enabled = false;
				}
			}

			bool rotating_done = true;
			
			// All four quarters share one angle, so quarter 0's z drives the turn.
			float ang = rotating.objects[ 0 ].transform.localEulerAngles.z;
			ang -= speed * Time.deltaTime;
			ang = MathUtils.CorrectAngle( ang );
			
			// A value under 270 after CorrectAngle ends the quarter turn: the angle is held at 270
			// for this frame and the colour step below runs.
			if( ang < 270 )
			{
				ang = 270;
				rotating_done = false;
			}
			for( int i = 0; i < 4; ++i )
			{
				rotating.objects[ i ].transform.localEulerAngles = new Vector3( 0, 0, ang );
			}
			
			if( !rotating_done )
			{
				// Colours shift one step up with wrap-around, e.g. {A,B,C,D} becomes {D,A,B,C}.
				// The quarters are then rebuilt from the pool prefabs rather than left at 270.
				int[] c = new int[ 4 ];
				for( int i = 1; i < 4; ++i )
				{
					c[ i ] = rotating.colors[ i - 1 ];
				}
				c[ 0 ] = rotating.colors[ 3 ];
				
				for( int j = 0; j < 4; ++j )
				{
					rotating.colors[ j ] = c[ j ];
					Destroy( rotating.objects[ j ] );
				}
				for( int j = 0; j < 4; ++j )
				{
					ColorPool cp = pool[ rotating.colors[ j ] ];
					GameObject go = (GameObject)Instantiate( cp.pool_obj[ j ] );
					go.transform.parent = parent_discs.transform;
					go.gameObject.active = true;
					Vector3 pos = rotating.transform.localPosition;
					go.transform.localPosition = new Vector3( pos.x,
																pos.y,
																cp.pool_obj[ j ].transform.localPosition.z );
					rotating.objects[ j ] = go;
				}

				// After disc 0 turns, its quarters are hidden again. Each neighbour j gets disc
				// 0's new colour j in its facing quarter k, rebuilt from pool prefab k.
				if( rotating == discs[ 0 ] )
				{
					for( int j = 0; j < 4; ++j )
					{
						rotating.objects[ j ].renderer.enabled = false;
					}
					for( int j = 0; j < rotating.neighbour.Length; ++j )
					{
						int k = 0;
						for( k = 0; k < rotating.neighbour[ j ].neighbour.Length; ++k  )
						{
							if( rotating.neighbour[ j ].neighbour[ k ] == rotating )
							{
								break;
							}
						}
						
						Destroy( rotating.neighbour[ j ].objects[ k ] );
						
						ColorPool cp = pool[ rotating.colors[ j ] ];
						GameObject go = (GameObject)Instantiate( cp.pool_obj[ k ] );
						go.transform.parent = parent_discs.transform;
						go.gameObject.active = true;
						Vector3 pos = rotating.neighbour[ j ].transform.localPosition;
						go.transform.localPosition = new Vector3( pos.x,
															pos.y,
															cp.pool_obj[ k ].transform.localPosition.z );
						rotating.neighbour[ j ].objects[ k ] = go;
						rotating.neighbour[ j ].colors[ k ] = rotating.colors[ j ];
					} 
				}
				else
				{
					// For any other disc, only disc 0 is updated. Here j is this disc's quarter
					// facing disc 0, and k is disc 0's quarter facing back. Quarter k takes colour
					// j and gets a new, hidden object.
					int j = 0;
					for( j = 0; j < rotating.neighbour.Length; ++j  )
					{
						if( rotating.neighbour[ j ] == discs[ 0 ] )
						{
							break;
						}
					}
					
					int k = 0;
					for( k = 0; k < discs[ 0 ].neighbour.Length; ++k  )
					{
						if( discs[ 0 ].neighbour[ k ] == rotating )
						{
							break;
						}
					}
					
					Destroy( discs[ 0 ].objects[ k ] );
					
					ColorPool cp = pool[ rotating.colors[ j ] ];
					GameObject go = (GameObject)Instantiate( cp.pool_obj[ k ] );
					go.transform.parent = parent_discs.transform;
					go.gameObject.active = true;
					Vector3 pos = discs[ 0 ].transform.localPosition;
					go.transform.localPosition = new Vector3( pos.x,
																pos.y,
																cp.pool_obj[ k ].transform.localPosition.z );
					discs[ 0 ].objects[ k ] = go;
					discs[ 0 ].colors[ k ] = rotating.colors[ j ];
					
					go.renderer.enabled = false;
				}
				
				rotating = null;

				// Re-enables the colliders disabled in Rotate, so the next disc can be clicked.
				CollidersUtils.StackCollidersEnable();

				bool has_won = false;

				// has_won is set when any disc with a solution differs from it in one of its four
				// colours. Discs with an empty solution or empty colours are skipped, so the
				// puzzle completes only when has_won stays false.
				foreach( RotationDisc d in discs )
				{
					if( d.solution.Length == 0 )
					{
					}
					else
					{
						if( d.colors.Length == 0 )
						{
							continue;
						}
						for( int l = 0; l < 4; ++l )
						{
							if( d.solution[ l ] != d.colors[ l ] )
							{
								has_won = true;
								break;
							}
						}
					}
				}
				
				if( !has_won )
				{
					// done blocks further Rotate and Update work, and skipping is turned off.
					done = true;
					skippable = false;
					GameObjectsUtils.DeepDestroy( parent_discs );
					correct_rotation.Action();

					// ad
					galdevexAndroid.showInterstitial(galdevexAndroid.AdSposts.postMG_adSpot);
					galdevexAndroid.needInterstiatialAfterAquisition = true;
					
				}
			}
		}
		
		
	}


	protected override void MinigameClose()
	{
		GameObjectsUtils.DeepDestroy( parent_discs );
	}

	/// <summary>
	/// Skipping removes the spawned quarters and then fires correct_rotation, the same action a
	/// solved puzzle triggers.
	/// </summary>
	protected override void MinigameSkip()
	{
		finished = false;
		GameObjectsUtils.DeepDestroy( parent_discs );
		skippable = false;
		correct_rotation.Action();
	}

	/// <summary>
	/// Ignored after completion or while a turn runs. Otherwise this disc becomes the one Update
	/// turns, and stacked colliders are disabled until the turn finishes.
	/// </summary>
	public void Rotate( RotationDisc disc )
	{
		if( done )
		{
			return;
		}
		if( rotating != null )
		{
			return;
		}
		AudioManager.PlayClip( rotate_sound , GameSound.SoundType.SoundType_FX, false );

		rotating = disc;

		CollidersUtils.UnignoreItems();
		CollidersUtils.StackCollidersDisable();
		

	}
}
