/*
 * Cross-fades a list of sprites in a loop. The current sprite fades down while the next one fades
 * up by the mirrored amount, and then the next sprite becomes current. Awake sets the first sprite
 * to max_alpha and the rest to min_alpha. With an empty list, c_sprite stays -1 and Update does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChainAnimFade : MonoBehaviour 
{
	public List<PackedSprite> sprites = new List<PackedSprite>();
	
	public float min_alpha = 0.0f;
	public float max_alpha = 1.0f;
	
	public float speed = 1.0f;

	int c_sprite = -1;
	bool down = true;

	// Use this for initialization
	void Awake () 
	{
		if (sprites.Count > 0)
		{
			PackedSprite master = sprites[0];
			c_sprite = 0;

			foreach (PackedSprite sprite in sprites)
			{
				Color color = sprite.renderer.material.GetColor("_Color");

				if (master == sprite)
				{
					color.a = max_alpha;
				}
				else
				{
					color.a = min_alpha;
				}
					
				sprite.renderer.material.SetColor("_Color", color);
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (c_sprite >= 0)
		{
			PackedSprite sprite = sprites[c_sprite];
			
			Color color = sprite.renderer.material.GetColor("_Color");

			int next_sprite = c_sprite + 1;
			if (next_sprite >= sprites.Count)
			{
				next_sprite = 0;
			}

			PackedSprite sprite_to = null;

			// With a single sprite, next_sprite wraps back to the same index, so sprite_to stays
			// null and only that sprite fades.
			if (c_sprite != next_sprite)
			{
				sprite_to = sprites[next_sprite];
			}
			
			if (down)
			{
				color.a -= speed*Time.deltaTime;
				
				if (color.a <= min_alpha)
				{
					color.a = min_alpha;

					// The index advances on the frame the current sprite reaches min_alpha, and
					// down turns false. The next frame starts at the new current sprite, which is
					// already at max_alpha, so it only flips down back to true.
					c_sprite += 1;
										
					if (c_sprite >= sprites.Count)
					{
						c_sprite = 0;
					}
					
					down = false;
				}
			}
			else
			{
				color.a += speed*Time.deltaTime;
				
				if (color.a >= max_alpha)
				{
					color.a = max_alpha;
					
					down = true;
				}
			}

			sprite.renderer.material.SetColor("_Color", color);

			// Mirrors the alpha inside the range. For example, with min 0 and max 1, an alpha of
			// 0.3 on the current sprite gives the next sprite 0.7.
			color.a = (min_alpha + max_alpha) - color.a;

			if (sprite_to != null)
			{
				sprite_to.renderer.material.SetColor("_Color", color);
			}
		}
	}
}
