/*
 * Drags one fish at a time. TakeFish accepts only fish in its list, and only while none is held.
 * On release, a fish over the placement box is swapped for its scale version; otherwise it returns
 * to its start position.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishManager : MonoBehaviour 
{
	public BoxCollider fish_placement;
	public List<Fish> fish = new List<Fish>();
	public AudioClip fish_sound;

	private Fish c_fish = null;

	// Use this for initialization
	void Start () 
	{
		foreach (Fish f in fish) 
		{
			f.manager = this;
		}
	}
	
	private void Update() 
	{
		if (c_fish != null)
		{
			if (InputManager.inputCount == 0)
			{
				if (c_fish.collider.bounds.Intersects(fish_placement.bounds))
				{
					c_fish.scale_fish.gameObject.active = true;
					c_fish.scale_fish.fish = c_fish;
					c_fish.gameObject.active = false;
				}
				else
				{
					c_fish.transform.position = c_fish.start_pos;
				}
				// The collider depth of 50 set while dragging is reset to 0 here, and item cursor
				// mode is cleared.
				CollidersUtils.NewSizeZ(c_fish.gameObject, 0);
				c_fish = null;
				AudioManager.PlayClip(fish_sound, GameSound.SoundType.SoundType_FX);
				Cursors.mode_items = false;
			}
			else
			{
				c_fish.transform.position = GameObjectsUtils.MoveObject(c_fish.gameObject);
			}
		}
	}
	
	public void TakeFish(Fish take_fish)
	{
		if (c_fish != null) return;

		foreach (Fish f in fish) 
		{
			if (take_fish == f)
			{
				c_fish = take_fish;
				CollidersUtils.NewSizeZ(c_fish.gameObject, 50);
				Cursors.mode_items = true;
				break;
			}
		}
	}
}
