/*
 * Plays a randomly chosen animation of the attached PackedSprite after a random delay between
 * start_min and start_max. A new delay starts only when the sprite is idle and no delay is
 * pending.
 */
using UnityEngine;
using System.Collections;

public class PlayAnim : MonoBehaviour 
{
	public float start_min;
	public float start_max;

	bool play;
	
	// Packed sprite
	PackedSprite sprite;
	
	// Use this for initialization
	void Start () 
	{
		play = false;
		sprite = GetComponent<PackedSprite>();
	}

	IEnumerator Play_Anim ()
	{
		float time = UnityEngine.Random.Range(start_min, start_max);
					
		yield return new WaitForSeconds (time);

		int count = sprite.animations.Length;

		if (count > 0)
		{
		    // The int Random.Range excludes count, so the chosen index is always valid.
		    sprite.DoAnim(UnityEngine.Random.Range(0, count));
		}
		
		play = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if ((sprite != null) && (!play) && (!sprite.IsAnimating()))
		{
			play = true;
			
			StartCoroutine(Play_Anim());
		}
	}
}
