/*
 * Hint jar button. It holds up to five hints and refills one after 30 seconds on difficulty 0, or
 * 60 otherwise, showing the count with a numbered animation. Jar ownership and hint count are
 * static and saved per profile. Awake restores them, giving three hints when none are stored, and
 * hides the whole object until the jar is collected. Using a hint spends one and resets the refill
 * timer.
 */
using UnityEngine;
using System.Collections;

public class JarHint : HintButton 
{
	private const int MAX_HINT = 5;
	private const float HINT_LOAD_TIMER1 = 30f;
	private const float HINT_LOAD_TIMER2 = 60f;

	private static bool has_jar = false;
	private static JarHint jar_hint = null;
	private static int hint_count = 0;
	private static float hint_timer = 0f;
	/// <summary>
	/// Refill time in seconds, chosen by difficulty in Awake.
	/// </summary>
	private static float HINT_LOAD = 0f;
	
	public PackedSprite number_anim;
	public PackedSprite pop_anim;
	public PackedSprite flash_anim;
	public AudioClip sound_pop;
	public AudioClip sound_new_hint;
	public AudioClip sound_show_hint;

	private void Awake()
	{
		int val = IOUtils.ReadInt(Profiles.GetCurrentProfileName() + "HintButton");
		has_jar = (val > 0);
		
		jar_hint = this;

		if (IOUtils.Exists(Profiles.GetCurrentProfileName() + "HintCount"))
		{
			hint_count = IOUtils.ReadInt(Profiles.GetCurrentProfileName() + "HintCount");
		}
		else
		{
			hint_count = 3;
		}

		hint_timer = 0f;
		if (Profiles.difficulty == 0)
		{
			HINT_LOAD = HINT_LOAD_TIMER1;
		}
		else
		{
			HINT_LOAD = HINT_LOAD_TIMER2;
		}
		
		gameObject.SetActiveRecursively(has_jar);
		// Animation index is count minus one, so 3 hints play animation 2.
		// With no hints stored the button is not interactable until a hint comes back.
		if (has_jar && hint_count > 0) jar_hint.number_anim.PlayAnim(hint_count - 1);
		interactable = (hint_count > 0);
	}

	private void Start()
	{
		RefreshHint();
	}
	
	protected override void OnHintButton()
	{
		if (pop_anim != null && pop_anim.animations.Length > 0)
		{
			pop_anim.PlayAnim(0);
		}
		AudioManager.PlayClip(sound_pop, GameSound.SoundType.SoundType_FX);
	}
	
	protected override void OnShowHint()
	{
		hint_timer = 0f;
		// Runs when a hint is shown. At zero hints the button stops being interactable and the
		// number is hidden.
		hint_count--;
		AudioManager.PlayClip(sound_show_hint, GameSound.SoundType.SoundType_FX);
		if (flash_anim != null && flash_anim.animations.Length > 0)
		{
			flash_anim.PlayAnim(0);
		}
		if (hint_count <= 0)
		{
			hint_count = 0;
			interactable = false;
			if (number_anim != null)
			{
				number_anim.gameObject.active = false;
			}
		}
		else if (number_anim != null && number_anim.animations.Length > hint_count - 1)
		{
			number_anim.PlayAnim(hint_count - 1);
		}
	}
	
	protected override void OnMakeAvailable()
	{
		// The button becomes available only after the pop animation has finished.
		if (pop_anim != null && !pop_anim.IsAnimating())
		{
			available = true;
		}
	}

	public static void AddHint()
	{
		if (jar_hint == null) return;
		jar_hint._AddHint();
	}

	private void _AddHint()
	{
		// At five hints nothing changes, so the timer reset and the sound are skipped as well.
		if (hint_count >= MAX_HINT) return;

		// Resetting the timer makes each refill take a full period, counted from the last hint
		// gained or used.
		hint_timer = 0f;
		hint_count++;
		interactable = true;
		AudioManager.PlayClip(sound_new_hint, GameSound.SoundType.SoundType_FX);
		if (number_anim != null)
		{
			number_anim.gameObject.active = true;
			number_anim.renderer.enabled = true;
			if (number_anim.animations.Length > hint_count - 1)
			{
				number_anim.PlayAnim(hint_count - 1);
			}
		}
	}
	
	public void _RefreshHint()
	{
		if (number_anim != null)
		{
			// The number stays hidden while there are no hints, as after the last one is used.
			number_anim.gameObject.active = (hint_count > 0);
			number_anim.renderer.enabled = true;
			if (hint_count > 0 && number_anim.animations.Length > hint_count - 1)
			{
				number_anim.PlayAnim(hint_count - 1);
			}
		}
	}
	
	public static void RefreshHint()
	{
		if (jar_hint == null) return;
		jar_hint._RefreshHint();
	}

	protected override void OnUpdate()
	{
		// Refill time only builds up while the jar's renderer is enabled.
		if (!renderer.enabled) return;

		if (hint_count < MAX_HINT)
		{
			hint_timer += Time.deltaTime;
			// Example: on difficulty 0 with two hints, 30 seconds of accumulated time raise the
			// count to three and restart the timer.
			if (hint_timer >= HINT_LOAD)
			{
				_AddHint();
			}
		}
	}

	public static void Save()
	{
		int val = 0;
		if (has_jar)
		{	
			val = 1;
		}
		
		IOUtils.Store(Profiles.GetCurrentProfileName() + "HintButton", val);
		IOUtils.Store(Profiles.GetCurrentProfileName() + "HintCount", hint_count);
	}
	
	public static void EraseData(string profile)
	{
		IOUtils.Delete(profile + "HintButton");
		IOUtils.Delete(profile + "HintCount");
	}

	public static void CollectJar()
	{
		has_jar = true;
		// The stored count appears as soon as the jar does, using the same count-minus-one
		// animation index.
		jar_hint.gameObject.SetActiveRecursively(true);
		if (jar_hint.number_anim != null && jar_hint.number_anim.animations.Length > hint_count - 1)
		{
			jar_hint.number_anim.PlayAnim(hint_count - 1);
		}
	}

	public static IEnumerator JarAnim()
	{
		// When run as a coroutine, this collects the jar after a three-second wait.
		yield return new WaitForSeconds(3f);
		CollectJar();
	}

}
