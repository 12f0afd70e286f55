/*
 * A gear is picked up by a press held for 0.2 s, after which GearsMinigame.DragGear takes over.
 * While StartScale is in effect it pulses its scale between 1.0 and 1.3, and StopScale restores
 * normal size.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gear : MonoBehaviour
{
	public enum GearType
	{
		GearType_Large,
		GearType_Small
	};

	public GearType gear_type;
	public List<GearPlacement> placements = new List<GearPlacement>();
	public bool placed = false;

	private float c_scale = 1.0f;

	[HideInInspector]
	public GearsMinigame minigame;

	private bool start_scaling = false;
	private bool scale_up = false;

	[HideInInspector]
	public float pick_timer = -1;

	void InputTouch()
    {
		pick_timer = 0.2f;
    }
	
	public void StopScale()
    {
		start_scaling = false;
		transform.localScale = Vector3.one;
	}

	public void StartScale()
    {
		c_scale = 1.3f;
		start_scaling = true;
		scale_up = true;
    }

	void Update()
	{
		if ( pick_timer > 0 )
        {
			pick_timer -= Time.deltaTime;

			// Dragging starts only if input is still down on the frame the timer runs out; an
			// earlier release lets the timer lapse.
			if ( InputManager.inputCount > 0 && pick_timer < 0 )
            {
				minigame.DragGear( this );
			}
		}

		if ( start_scaling )
        {
			float new_scale;
			// Scale changes by at most 1 per second and reverses direction each time it reaches
			// the target.
			bool ret = MathUtils.Move( transform.localScale.x, c_scale, Time.deltaTime, out new_scale );
			if ( !ret )
            {
				scale_up = !scale_up;
				if ( scale_up )
                {
					c_scale = 1.3f;
				}
				else
                {
					c_scale = 1.0f;
				}
            }

			transform.localScale = new Vector3( new_scale, new_scale, new_scale );
        }
	}
}
