/*
 * On click, a handle and a wheel turn toward handle_angle and wheel_angle, and then the dials are
 * checked through DialsMinigame.CheckFinish. If they are solved, the handle stays pulled;
 * otherwise both swing back to 0 and the handle can be pulled again.
 */
using UnityEngine;

public class DialsHandle : MonoBehaviour
{
	public GameObject handle;
	public GameObject wheel;

	public AudioClip sound;

	public float handle_angle;
	public float wheel_angle;

	private int state = 0;

	private float dest_angle1;
	private float dest_angle2;

	private float c_angle1;
	private float c_angle2;

	private bool revert = false;

	[HideInInspector]
	public DialsMinigame minigame;

	void InputClick()
	{
		// A click at any time restarts the swing from the current angles.
		state = 1;
		AudioManager.PlayClip( sound, GameSound.SoundType.SoundType_FX, false );
	}

	void Update()
	{
		switch ( state )
        {
			case 1:
				CollidersUtils.UnignoreItems();
				CollidersUtils.StackCollidersDisable();

				c_angle1 = handle.transform.localEulerAngles.z;
				dest_angle1 = handle_angle;

				c_angle2 = wheel.transform.localEulerAngles.z;
				dest_angle2 = wheel_angle;

				revert = false;

				state = 2;
				break;
			case 2:
				{
					float new_angle1, new_angle2;
					// Only the handle's Move result ends a swing; the wheel's result is ignored.
					bool ret = MathUtils.Move( c_angle1, dest_angle1, 50 * Time.deltaTime, out new_angle1 );
					c_angle1 = new_angle1;
					MathUtils.Move( c_angle2, dest_angle2, 250 * Time.deltaTime, out new_angle2 );
					c_angle2 = new_angle2;

					new_angle1 = MathUtils.CorrectAngle( new_angle1 );
					handle.transform.localEulerAngles = new Vector3( 0, 0, new_angle1 );

					new_angle2 = MathUtils.CorrectAngle( new_angle2 );
					wheel.transform.localEulerAngles = new Vector3( 0, 0, new_angle2 );

					if ( !ret )
					{
						if ( minigame != null && minigame.CheckFinish() )
						{
							CollidersUtils.StackCollidersEnable();
							state = 0;
							break;
						}

						// The first arrival sets revert and aims both parts at 0. The second snaps
						// both to zero and re-enables the colliders that were disabled in state 1.
						if ( revert )
						{
							handle.transform.localEulerAngles = Vector3.zero;
							wheel.transform.localEulerAngles = Vector3.zero;
							state = 0;
							CollidersUtils.StackCollidersEnable();
						}
						else
						{
							revert = !revert;
							dest_angle1 = 0;
							dest_angle2 = 0;
						}
					}
					break;
				}
		}
	}
}
