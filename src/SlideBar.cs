/*
 * Horizontal volume slider. A touch starts dragging, Update makes the knob follow the pointer
 * while it stays inside the collider, and ending the touch or leaving the collider writes the
 * value to Options and plays a sample clip. Get and Set convert between the knob's x position and
 * a value from 0 to 1.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class SlideBar : MonoBehaviour
{
	public Transform bar_slide;
	public AudioClip clip;
	public GameSound.SoundType sound_type;

	bool adjust = false;
	/// <summary>
	/// Half the knob's width, kept clear at each end of the track.
	/// </summary>
	float knob_size = 2f;

	void InputTouch ()
	{
		if (adjust)
			return;
		adjust = true;
	}

	void Update ()
	{
		if (adjust) {
			Vector3 pos = InputManager.position;
			
			Camera c = GameObjectsUtils.FindCamera(gameObject.layer);
			// Converts the pointer to world space with the camera that draws this layer.
			pos = c.ScreenToWorldPoint(pos);
			if (bar_slide != null) {
				pos.y = bar_slide.position.y;
				pos.z = bar_slide.position.z;
				Vector3 knob = new Vector3(knob_size,0,0);
				Vector3 pos3 = pos-knob;
				Vector3 pos4 = pos+knob;
				// The knob moves only if both its edges stay within the collider, so a drag past
				// the end leaves it at its last position.
				if(collider.bounds.Contains(pos3))
				{
					if(collider.bounds.Contains(pos4))
					{
						bar_slide.position = pos;
					}
				}
			}
		}
	}

	void EndAdjust ()
	{
		if (!adjust)
			return;
		adjust = false;

		// Writes the volume for this slider's sound type, then plays the clip for feedback.
		switch(sound_type)
		{
		case GameSound.SoundType.SoundType_FX:
			Options.sfx_volume = Get();
			break;
		case GameSound.SoundType.SoundType_Music:
			Options.music_volume = Get();
			break;
		case GameSound.SoundType.SoundType_Dialog:
			Options.voice_volume = Get();
			break;
		}

		AudioManager.PlayClip (clip, sound_type, false);
	}

	void InputOut ()
	{
		// Leaving the collider also ends the drag and saves the value, even when no drag was
		// running.
		adjust = false;
		switch(sound_type)
		{
		case GameSound.SoundType.SoundType_FX:
			Options.sfx_volume = Get();
			break;
		case GameSound.SoundType.SoundType_Music:
			Options.music_volume = Get();
			break;
		case GameSound.SoundType.SoundType_Dialog:
			Options.voice_volume = Get();
			break;
		}
		AudioManager.PlayClip (clip, sound_type, false);
	}

	void InputEnd ()
	{
		EndAdjust ();
	}

	public float Get ()
	{
		if (bar_slide == null)
			return 1f;
		float pos = bar_slide.position.x;
		
		BoxCollider bc = GetComponent<BoxCollider>();
		// The track ends are set in by the knob size: with the slider at x 0 and collider width
		// 20, the ends are -8 and 8.
		float min_x = transform.position.x - bc.size.x/2f + knob_size;
		float max_x = transform.position.x + bc.size.x/2f - knob_size;
		return MathUtils.LinearScaling (min_x, 0, max_x, 1, pos);
	}

	public void Set (float proc)
	{
		if (bar_slide != null) {
			Vector3 pos = bar_slide.position;
			BoxCollider bc = GetComponent<BoxCollider>();
			float min_x = transform.position.x - bc.size.x/2f + knob_size;
			float max_x = transform.position.x + bc.size.x/2f - knob_size;
			// The same ends as Get, with the value pairs swapped to turn a 0 to 1 value into a
			// position.
			pos.x = MathUtils.LinearScaling (0,min_x, 1, max_x, proc);
			bar_slide.position = pos;
		}
	}
}
