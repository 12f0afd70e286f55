/*
 * Runs a cooking game in stages. Each stage clones the listed ingredients, which slide along a
 * conveyor, and the player must tap each one while it overlaps the bucket collider. MinigameUpdate
 * reads the clones' state each frame, sending hits into the bucket or starting a Miss, TooSoon or
 * TooLate coroutine on a failure; that coroutine pauses play and then replays the stage through
 * RestartStage. When no clone of a stage is left in play, AdvanceStage shows that stage's bucket
 * contents and moves on, and running past the last stage marks the minigame finished. A one-time
 * tutorial shows numbered hints and can pause the conveyor while one is visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One round: items are indexes into ingredient_pool for the clones to spawn, and the bucket_add
/// objects are switched on once the round is passed.
/// </summary>
[System.Serializable]
public class CookingStage
{
	public List<int> items = new List<int>();
	public List<GameObject> bucket_add = new List<GameObject>();
}

public class Cooking : Minigame
{
	public List<Ingredient> ingredient_pool = new List<Ingredient>();
	public List<CookingStage> stages = new List<CookingStage>();

	public Vector3 start_position = new Vector3( 150, -85, -30 );
	public Vector3 end_position = new Vector3( -75, -85, -30 );
	public Vector3 bucket_position = new Vector3( 103, -15, -30 );

	/// <summary>
	/// ingredients_offset spaces clones along x; move_speed and bucket_speed are per-second steps
	/// for the conveyor and for the flight into the bucket.
	/// </summary>
	public float ingredients_offset = 60;
	public float move_speed = 25;
	public float bucket_speed = 300;

	/// <summary>
	/// Clones for the current stage; RestartStage destroys and rebuilds them.
	/// </summary>
	private List<Ingredient> ingredients = new List<Ingredient>();

	public GameMessage text_perfect = new GameMessage( -1, -1 );
	public GameMessage text_toosoon = new GameMessage( -1, -1 );
	public GameMessage text_toolate = new GameMessage( -1, -1 	);
	public GameMessage text_miss = new GameMessage( -1, -1 );

	public GameMessage text_tutorial = new GameMessage( -1, -1 );

	/// <summary>
	/// Bucket area: only clones overlapping its bounds can be tapped successfully.
	/// </summary>
	public BoxCollider add_item;
	public PackedSprite stirr_anim;

	public GameObject text_box;
	public GameObject tutorial_arrow;
	/// <summary>
	/// Index of the next tutorial step; each step is shown once, in order.
	/// </summary>
	public int tut_stage = 0;
	/// <summary>
	/// While true, clones stop moving along the conveyor; it is set when tutorial step 1 or 2
	/// appears and cleared by the next tap or by a restart.
	/// </summary>
	[HideInInspector]
    public bool tut_pause = false;

	public TextMesh text_good;
	public TextMesh text_bad;

	public AudioClip sound_good;
	public AudioClip sound_bad;
	public AudioClip sound_mix;
	public AudioClip sound_advance;

	/// <summary>
	/// 0 while playing; 1 while a failure coroutine runs, during which updates do nothing until
	/// RestartStage, via StartStage, sets it back to 0.
	/// </summary>
	private int state = 0;
	private int current_stage = 0;

	protected override void MinigameStart()
	{
		HudManager.EnableHud( false );

		foreach ( CookingStage stage in stages )
		{
			foreach ( GameObject bucket in stage.bucket_add )
			{
				bucket.active = false;
			}
		}

		if ( tutorial_arrow != null )
		{
			tutorial_arrow.active = false;
		}

		TapIngredient[] ingredients = GetComponentsInChildren<TapIngredient>( true );
		foreach ( TapIngredient ingredient in ingredients )
		{
			if ( ingredient.selection != null )
			{
				ingredient.selection.active = false;
			}
		}

		current_stage = 0;
		RestartStage();

		// The first tutorial step points just to the right of the bucket collider's centre.
		Vector3 pos = new Vector3( add_item.center.x + 15, add_item.center.y, add_item.center.z );
		ShowCookingTutorial( 0, pos );
	}

	protected override void MinigameClose()
	{
		HideCookingTutorial();

		// The HUD is restored only if the inherited has_started flag is set.
		if ( has_started )
			HudManager.EnableHud( true );
	}

	void HideCookingTutorial()
	{
		if ( text_box != null )
		{
			text_box.SetActiveRecursively( false );
		}

		if ( tutorial_arrow != null )
		{
			tutorial_arrow.active = false;
		}
	}

	/// <summary>
	/// Returns false unless idx equals tut_stage, so steps appear in order and only once. On
	/// success it shows message msg_idx + tut_stage, offsets the box by half its sprite size from
	/// pos, and advances tut_stage.
	/// </summary>
	bool ShowCookingTutorial( int idx, Vector3 pos )
	{
		if ( text_box == null )
			return false;

		if ( tut_stage != idx )
			return false;

		if ( tutorial_arrow != null )
		{
			tutorial_arrow.active = true;
			tutorial_arrow.transform.localPosition = new Vector3( pos.x, pos.y, tutorial_arrow.transform.localPosition.z );
		}

		text_box.SetActiveRecursively( true );
		TextMesh mesh = text_box.GetComponentInChildren<TextMesh>();
		if ( mesh != null )
		{
			mesh.text = GameTexts.GetText( text_tutorial.list_idx, text_tutorial.msg_idx + tut_stage, 25 );
		}

		float w = 0.0f, h = 0.0f;
		PackedSprite sprite = text_box.GetComponent<PackedSprite>();
		if ( sprite != null )
		{
			w = sprite.width / 2;
			h = sprite.height / 2;
		}

		text_box.transform.localPosition = new Vector3( pos.x + w, pos.y + h, text_box.transform.localPosition.z );

		tut_stage++;

		return true;
	}

	/// <summary>
	/// Out-of-range indexes are skipped without error; the clone loses its GameDataSaver and takes
	/// the template's parent.
	/// </summary>
	private void CreateIngredient( int idx )
	{
		if ( idx < 0 || idx >= ingredient_pool.Count )
			return;

		Ingredient new_ing =	(Ingredient)Instantiate( ingredient_pool[idx] );
		Destroy( new_ing.GetComponent<GameDataSaver>() );

		new_ing.transform.parent = ingredient_pool[idx].transform.parent;

		ingredients.Add( new_ing );
	}

	private void StartStage( int stage )
	{
		for ( int i = 0; i < ingredients.Count; i++ )
		{
			ingredients[i].StartStage( this, i );
		}

		state = 0;
	}

	/// <summary>
	/// Serves both retries and advancing: past the last stage it marks the minigame finished,
	/// otherwise it rebuilds the clones of current_stage and starts them again.
	/// </summary>
	private void RestartStage()
	{
		tut_pause = false;

		if ( current_stage >= stages.Count )
		{
			finished = true;
			return;
		}

		foreach ( Ingredient ingredient in ingredients )
		{
			Destroy( ingredient.gameObject );
		}

		ingredients = new List<Ingredient>();

		foreach ( int ing_idx in stages[current_stage].items )
		{
			CreateIngredient( ing_idx );
		}

		StartStage( current_stage );
	}

	/// <summary>
	/// Reveals the passed stage's bucket objects before moving to the next stage.
	/// </summary>
	private void AdvanceStage()
	{
		AudioManager.PlayClip( sound_advance, GameSound.SoundType.SoundType_FX, false );

		foreach ( GameObject bucket in stages[current_stage].bucket_add )
		{
			bucket.active = true;
		}

		current_stage++;
		RestartStage();
	}

	protected override void MinigameUpdate()
	{
		bool no_ingredients = true;

		switch ( state )
		{
			case 0:
				//all ingredients unclickable
				//to check if out of bounds after click
				{
					for ( int i = 0; i < ingredient_pool.Count; i++ )
					{
						ingredient_pool[i].ingredient_collider.clickable = false;
					}
				}

				//choose ingredients in bucket
				{
					// A clone becomes tappable once it overlaps the bucket. The first clone to do
					// so brings up tutorial step 1 and the second brings up step 2, and either one
					// pauses the conveyor.
					for ( int i = 0; i < ingredients.Count; i++ )
					{
						if ( ingredients[i].collider.bounds.Intersects( add_item.bounds ) )
						{
							ingredients[i].ingredient_collider.clickable = true;

							if ( ( i == 0 && ShowCookingTutorial( 1, ingredients[i].ingredient_collider.collider.bounds.center ) ) ||
									( i == 1 && ShowCookingTutorial( 2, ingredients[i].ingredient_collider.collider.bounds.center ) ) )
							{
								tut_pause = true;
							}
						}
					}
				}

				//any ingredient is being mixed?
				{
					// Clones no longer in state 0, whether flying to the bucket or frozen, are
					// skipped and do not hold the stage open.
					for ( int i = 0; i < ingredients.Count; i++ )
					{
						if ( !ingredients[i].Playing() )
							continue;

						//ingredient went out of bounds
						if ( ingredients[i].out_of_bounds )
						{
							state = 1;
							no_ingredients = false;
							StartCoroutine( TooLate() );
							break;
						}

						//being tapped
						if ( ingredients[i].ingredient_collider.tapped )
						{
							//consume touch if inside the bucket
							//else it's a miss
							ingredients[i].ingredient_collider.tapped = false;
							tut_pause = false;
							HideCookingTutorial();

							// A hit continues the loop so that the other clones are still checked
							// this frame.
							if ( ingredients[i].ingredient_collider.clickable )
							{
								ingredients[i].AddToBucket();

								//stirr anim
								stirr_anim.gameObject.active = true;
								stirr_anim.PlayAnim( 0, 0 );
								
								//sound
								AudioManager.PlayClip( sound_mix, GameSound.SoundType.SoundType_FX, false );

								//bubble text
								if ( text_good != null )
								{
									GameObject b_text_obj = (GameObject)Instantiate( text_good.gameObject );

									TextMesh b_text = b_text_obj.GetComponent<TextMesh>();

									b_text.transform.parent = text_good.transform.parent;
									b_text.transform.localPosition = text_good.transform.localPosition;
									b_text.gameObject.active = true;
									b_text.text = GameTexts.GetText( text_perfect );
								}

								AudioManager.PlayClip( sound_good, GameSound.SoundType.SoundType_FX, false );
								continue;
							}
							else
							{
								// A clone tapped before it reaches the bucket fails the stage as
								// too soon.
								no_ingredients = false;
								state = 1;
								StartCoroutine( TooSoon() );
							}
							break;
						}

						//still waiting for next tap
						if ( ingredients[i].gameObject.active )
						{
							no_ingredients = false;
						}
					}
				}

				//no true ingredient active, check if tap on the others
				if ( state == 0 )
				{
					for ( int i = 0; i < ingredient_pool.Count; i++ )
					{
						if ( ingredient_pool[i].ingredient_collider.tapped )
						{
							ingredient_pool[i].ingredient_collider.tapped = false;
							state = 1;
							no_ingredients = false;
							StartCoroutine( Miss() );
						}
					}

					// The stage passes once no clone is left in play, e.g. right after the last
					// one is tapped into the bucket.
					if ( no_ingredients )
					{
						AdvanceStage();
					}
				}
				break;
			case 1:
				break;
		}
	}

	/// <summary>
	/// Failure sequence: shows a bad bubble, freezes every clone, pulses their scale three times in
	/// 0.1 s steps (0.6 s in all), then replays the same stage. TooSoon and TooLate follow the same
	/// shape.
	/// </summary>
	IEnumerator Miss()
	{
		if ( text_bad != null )
		{
			GameObject b_text_obj = (GameObject)Instantiate( text_bad.gameObject );

			TextMesh new_text = b_text_obj.GetComponent<TextMesh>();

			new_text.transform.parent = text_bad.transform.parent;
			new_text.transform.localPosition = text_bad.transform.localPosition;
			new_text.gameObject.active = true;
			new_text.text = GameTexts.GetText( text_miss );
		}

		AudioManager.PlayClip( sound_bad, GameSound.SoundType.SoundType_FX, false );

		for ( int i = 0; i < ingredients.Count; i++ )
		{
			ingredients[i].WaitAnim();
			ingredients[i].ingredient_collider.clickable = false;
		}

		for ( int t = 0; t < 3; t++ )
		{
			for ( int i = 0; i < ingredients.Count; i++ )
			{
				ingredients[i].transform.localScale = new Vector3( 1.1f, 1.1f, 1.1f );
			}
			yield return new WaitForSeconds( 0.1f );
			for ( int i = 0; i < ingredients.Count; i++ )
			{
				ingredients[i].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			}
			yield return new WaitForSeconds( 0.1f );
		}

		RestartStage();

		yield break;
	}

	IEnumerator TooSoon()
	{
		if ( text_bad != null )
		{
			GameObject b_text_obj = (GameObject)Instantiate( text_bad.gameObject );

			TextMesh new_text = b_text_obj.GetComponent<TextMesh>();

			new_text.transform.parent = text_bad.transform.parent;
			new_text.transform.localPosition = text_bad.transform.localPosition;
			new_text.gameObject.active = true;
			new_text.text = GameTexts.GetText( text_toosoon );
		}

		AudioManager.PlayClip( sound_bad, GameSound.SoundType.SoundType_FX, false );

		for ( int i = 0; i < ingredients.Count; i++ )
		{
			ingredients[i].WaitAnim();
			ingredients[i].ingredient_collider.clickable = false;
		}

		for ( int t = 0; t < 3; t++ )
		{
			for ( int i = 0; i < ingredients.Count; i++ )
			{
				ingredients[i].transform.localScale = new Vector3( 1.1f, 1.1f, 1.1f );
			}
			yield return new WaitForSeconds( 0.1f );
			for ( int i = 0; i < ingredients.Count; i++ )
			{
				ingredients[i].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			}
			yield return new WaitForSeconds( 0.1f );
		}

		RestartStage();

		yield break;
	}

	IEnumerator TooLate()
	{
		if ( text_bad != null )
		{
			GameObject b_text_obj = (GameObject)Instantiate( text_bad.gameObject );

			TextMesh new_text = b_text_obj.GetComponent<TextMesh>();

			new_text.transform.parent = text_bad.transform.parent;
			new_text.transform.localPosition = text_bad.transform.localPosition;
			new_text.gameObject.active = true;
			new_text.text = GameTexts.GetText( text_toolate );
		}

		AudioManager.PlayClip( sound_bad, GameSound.SoundType.SoundType_FX, false );

		for ( int i = 0; i < ingredients.Count; i++ )
		{
			ingredients[i].WaitAnim();
			ingredients[i].ingredient_collider.clickable = false;
		}

		// Before the pulse, TooLate blinks the first clone four times, which adds 0.8 s.
		for ( int t = 0; t < 4; t++ )
		{
			ingredients[0].renderer.enabled = false;
			yield return new WaitForSeconds( 0.1f );
			ingredients[0].renderer.enabled = true;
			yield return new WaitForSeconds( 0.1f );
		}

		for ( int t = 0; t < 3; t++ )
		{
			for ( int i = 0; i < ingredients.Count; i++ )
			{
				ingredients[i].transform.localScale = new Vector3( 1.1f, 1.1f, 1.1f );
			}
			yield return new WaitForSeconds( 0.1f );
			for ( int i = 0; i < ingredients.Count; i++ )
			{
				ingredients[i].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			}
			yield return new WaitForSeconds( 0.1f );
		}

		RestartStage();

		yield break;
	}
}
