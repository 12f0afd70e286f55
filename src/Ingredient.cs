/*
 * Moves one cooking clone. State 0 slides it toward end_position unless the tutorial pauses the
 * conveyor, state 1 flies it into the bucket and then hides it, and state 2, set by WaitAnim,
 * holds it still. Cooking reads Playing and out_of_bounds each frame.
 */
using UnityEngine;

public class Ingredient : MonoBehaviour
{
	public TapIngredient ingredient_collider;

	private Cooking cooking;

	[HideInInspector]
	public int state = 0;
	[HideInInspector]
	public bool out_of_bounds = false;

	void Update()
	{
		switch ( state )
		{
			case 0:
				if ( !cooking.tut_pause )
				{
					Vector3 new_pos;
					bool ret = MathUtils.Move( transform.localPosition, cooking.end_position, cooking.move_speed * Time.deltaTime, out new_pos );
					transform.localPosition = new_pos;

					// A false Move result, treated here as reaching end_position, flags the clone
					// for the too-late failure.
					if ( !ret )
					{
						out_of_bounds = true;
					}
				}
				break;
			case 1:
				{
					Vector3 new_pos;
					bool ret = MathUtils.Move( transform.localPosition, cooking.bucket_position, cooking.bucket_speed * Time.deltaTime, out new_pos );
					transform.localPosition = new_pos;

					if ( !ret )
					{
						gameObject.active = false;
					}
				}
				break;
		}
	}

	public void AddToBucket()
    {
		state = 1;
    }

	public void WaitAnim()
    {
		state = 2;
    }

	public bool Playing()
    {
		return state == 0;
    }

	public void StartStage( Cooking cook, int offset )
	{
		cooking = cook;

		// Clones line up along x by index, e.g. with the default start x of 150 and offset of 60,
		// index 2 starts at 270.
		transform.localPosition = new Vector3( cooking.start_position.x + cooking.ingredients_offset * offset, cooking.start_position.y, cooking.start_position.z );

		transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		gameObject.active = true;

		ingredient_collider.clickable = false;
		ingredient_collider.tapped = false;

		renderer.enabled = true;

		out_of_bounds = false;

		state = 0;
	}
}
