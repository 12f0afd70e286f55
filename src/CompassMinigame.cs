/*
 * Runs a compass puzzle: the player drags rings around their centres and a needle turns toward an
 * average of the ring angles, and the puzzle finishes when the needle rests at 0 with no ring
 * held. MinigameStart scrambles the rings and calls CheckFinish to aim the needle. RotateRing,
 * called from a ring's touch, records the grabbed ring and its starting angles. MinigameUpdate
 * then turns that ring with the pointer, re-aims the needle each frame, and calls CheckFinish on
 * release. The needle moves from angle_current toward angle_dest at up to 360 degrees per second.
 */
using UnityEngine;

public class CompassMinigame : Minigame
{
	public GameObject compass;
	public AudioClip[] disc_rotate = new AudioClip[0];

	/// <summary>
	/// Every child RotateCompass, inactive ones included; the target calculation reads rings[0] and
	/// rings[1], so at least two are needed.
	/// </summary>
	private RotateCompass[] rings = new RotateCompass[0];

	/// <summary>
	/// Unwrapped needle target, which may lie below 0 or above 360 so that the needle turns the
	/// short way; angle_current holds the needle's unwrapped position.
	/// </summary>
	private float angle_dest;
	private float angle_current;

	private int c_audio = 0;

	private RotateCompass c_ring = null;
	/// <summary>
	/// The ring's z and the pointer's angle around the ring centre at the moment of grabbing, used
	/// as the reference for the drag.
	/// </summary>
	private float pick_angle;
	private float touch_angle;

	protected override void MinigameStart()
	{
		rings = GetComponentsInChildren<RotateCompass>( true );
		foreach ( RotateCompass ring in rings )
		{
			ring.minigame = this;

			float dest = Random.Range( 0, 360 );
			ring.rotate_object.transform.localEulerAngles = new Vector3( 0, 0, dest );
		}

		c_ring = null;
		CheckFinish();
	}

	private void CheckFinish()
	{
		if ( !compass.gameObject.active )
			return;

		float dest = 0.0f;
		// When the first two rings are under 180 apart they are averaged directly; otherwise
		// angles above 180 count as negative, e.g. 350 and 10 give (-10 + 10) / 2 = 0 rather than
		// 180.
		if ( Mathf.Abs( rings[1].rotate_object.transform.localEulerAngles.z - rings[0].rotate_object.transform.localEulerAngles.z ) < 180.0f )
		{
			dest = rings[1].rotate_object.transform.localEulerAngles.z + rings[0].rotate_object.transform.localEulerAngles.z;
			dest /= 2;
		}
		else
		{
			int t = 0;
			foreach ( RotateCompass ring in rings )
			{
				t++;
				if ( ring.rotate_object.transform.localEulerAngles.z > 180 )
				{
					dest += ring.rotate_object.transform.localEulerAngles.z - 360;
				}
				else
				{
					dest += ring.rotate_object.transform.localEulerAngles.z;
				}
			}

			dest /= t;
		}

		dest = MathUtils.CorrectAngle( dest );
		// Averages within 3 degrees of 0, on either side, are snapped to exactly 0 so the needle can
		// reach the finish test.
		if ( Mathf.Abs( dest ) < 3 || Mathf.Abs( 360 - dest ) < 3 )
		{
			dest = 0;
		}

		angle_dest = dest;
		// Shifts the target by 360 when it is more than half a turn away, e.g. a needle at 350 and
		// a target of 10 become a target of 370, a 20-degree turn.
		if ( Mathf.Abs( angle_dest - compass.transform.localEulerAngles.z ) > 180 )
		{
			if ( angle_dest > compass.transform.localEulerAngles.z )
			{
				angle_dest -= 360;
			}
			else
			{
				angle_dest += 360;
			}
		}

		angle_current = compass.transform.localEulerAngles.z;
	}

	protected override void MinigameUpdate()
	{
		if ( compass.active )
		{
			if ( angle_dest != angle_current )
			{
				float new_angle;
				MathUtils.Move( angle_current, angle_dest, 360.0f * Time.deltaTime, out new_angle );
				angle_current = new_angle;
				new_angle = MathUtils.CorrectAngle( new_angle );

				compass.transform.localEulerAngles = new Vector3( 0, 0, new_angle );
			}
			else if ( c_ring == null )
			{
				if ( Mathf.Abs( compass.transform.localEulerAngles.z ) < 0.1f || Mathf.Abs( 360 - compass.transform.localEulerAngles.z ) < 0.1f )
				{
					finished = true;
					galdevexAndroid.showInterstitial(galdevexAndroid.AdSposts.postMG_adSpot);
					galdevexAndroid.needInterstiatialAfterAquisition = true;
					return;
				}
			}
		}

		if ( c_ring != null )
		{
			if ( InputManager.inputCount == 0 )
			{
				c_ring = null;
				CheckFinish();
				return;
			}

			if ( c_ring.rotate_object )
			{
				Camera rotate_camera = GameObjectsUtils.FindCamera( c_ring.rotate_object.layer );
				if ( rotate_camera )
				{
					Vector3 point = rotate_camera.WorldToScreenPoint( c_ring.rotate_object.transform.position );
					Vector2 center = new Vector2( point.x, point.y );

					// E.g. a ring grabbed at z 30 with the pointer at 90 turns to 60 when the
					// pointer reaches 120.
					float new_angle = MathUtils.Calc2DAngle( center, InputManager.position );
					Vector3 rotation = c_ring.rotate_object.transform.localEulerAngles;
					float ring_dest = new_angle - touch_angle;
					ring_dest += pick_angle;
					ring_dest = MathUtils.CorrectAngle( ring_dest );

					c_ring.rotate_object.transform.localEulerAngles = new Vector3( rotation.x, rotation.y, ring_dest );
				}
			}

			// The same target calculation as CheckFinish, run every frame while dragging so the
			// needle follows the ring.
			float dest = 0.0f;
			if ( Mathf.Abs( rings[1].rotate_object.transform.localEulerAngles.z - rings[0].rotate_object.transform.localEulerAngles.z ) < 180.0f )
			{
				dest = rings[1].rotate_object.transform.localEulerAngles.z + rings[0].rotate_object.transform.localEulerAngles.z;
				dest /= 2;
			}
			else
			{
				int t = 0;
				foreach ( RotateCompass ring in rings )
				{
					t++;
					if ( ring.rotate_object.transform.localEulerAngles.z > 180 )
					{
						dest += ring.rotate_object.transform.localEulerAngles.z - 360;
					}
					else
					{
						dest += ring.rotate_object.transform.localEulerAngles.z;
					}
				}

				dest /= t;
			}

			dest = MathUtils.CorrectAngle( dest );
			if ( Mathf.Abs( dest ) < 3 || Mathf.Abs( 360 - dest ) < 3 )
			{
				dest = 0;
			}

			angle_dest = dest;
			if ( Mathf.Abs( angle_dest - compass.transform.localEulerAngles.z ) > 180 )
			{
				if ( angle_dest > compass.transform.localEulerAngles.z )
				{
					angle_dest -= 360;
				}
				else
				{
					angle_dest += 360;
				}
			}

			angle_current = compass.transform.localEulerAngles.z;
		}
	}

	protected override void MinigameClose()
	{

	}

	protected override void MinigameSkip()
	{

	}

	public void RotateRing( RotateCompass ring )
	{
		// Ignored while a ring is held; rings not in the rings array are never picked up.
		if ( c_ring != null )
			return;

		foreach ( RotateCompass tring in rings )
		{
            if ( ring == tring )
            {
				c_ring = ring;
				if ( ring.rotate_object )
				{
					pick_angle = ring.rotate_object.transform.localEulerAngles.z;

					Camera rotate_camera = GameObjectsUtils.FindCamera( c_ring.rotate_object.layer );
					if ( rotate_camera )
					{
						Vector3 point = rotate_camera.WorldToScreenPoint( ring.rotate_object.transform.position );
						Vector2 center = new Vector2( point.x, point.y );

						touch_angle = MathUtils.Calc2DAngle( center, InputManager.position );
					}
				}

				c_audio = Random.Range( 0, disc_rotate.Length );
				AudioManager.PlayClip( disc_rotate[c_audio], GameSound.SoundType.SoundType_FX, false );

                return;
            }
		}

		return;
	}
}
