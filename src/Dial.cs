/*
 * A dial starts at one of eight 45-degree positions. When clicked, it turns one step at 120
 * degrees per second and ignores clicks until the turn ends. DialsMinigame compares its angle with
 * target_angle.
 */
using UnityEngine;

public class Dial : MonoBehaviour
{
	public float target_angle;
	public AudioClip click_sound;

	private const int steps = 8;

	private float dest_angle;
	private float c_angle;

	[HideInInspector]
	public bool available = true;

	[HideInInspector]
	public DialsMinigame minigame;

	void Awake()
	{
		int rand = Random.Range( 0, steps );
		float angle = 360.0f * rand / steps;
		transform.localEulerAngles = new Vector3( 0, 0, angle );
	}
	
	void InputClick()
	{
		if ( !available )
			return;

		available = false;

		// One step of 360 / steps = 45 degrees; the target stays unwrapped (315 becomes 360), and
		// only the applied rotation is corrected.
		dest_angle = transform.localEulerAngles.z + 45;
		c_angle = transform.localEulerAngles.z;

		AudioManager.PlayClip( click_sound, GameSound.SoundType.SoundType_FX, false );
	}

	void Update()
	{
		if ( dest_angle != c_angle )
		{
			float new_c_angle;
			bool ret = MathUtils.Move( c_angle, dest_angle, 120 * Time.deltaTime, out new_c_angle );
			if ( !ret )
			{
				available = true;
			}
			c_angle = new_c_angle;

			new_c_angle = MathUtils.CorrectAngle( new_c_angle );
			transform.localEulerAngles = new Vector3( 0, 0, new_c_angle );
		}
	}
}
