/*
 * Runs scripted game events. Each frame EventChain tests its EventCondition and, once every check
 * passes, applies its EventAction once, or repeatedly when preserve is set. EventCondition returns
 * false at the first unmet check: object states, finished animations, static triggers, moves,
 * messages, held items and finally a countdown timer. EventAction then changes object activity,
 * plays animations and sounds, updates items and objectives, shows messages and may load a scene
 * with movies. Awake must call Restart before the first check so the timer starts at its full
 * value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class EventAction
{
	/// <summary>
	/// Set by EventChain.Awake and used here only to name the object in log messages.
	/// </summary>
	[HideInInspector]
	public GameObject owner;

	public List<GameObject> complete_action_list_active = new List<GameObject>();
	public List<GameObject> complete_action_list_disabled = new List<GameObject>();
	public List<PackedSprite> complete_action_play_anims = new List<PackedSprite>();
	public List<GameObject> complete_action_tree_active = new List<GameObject>();
	public List<GameObject> complete_action_tree_disabled = new List<GameObject>();
	
	public List<int> obtained_items = new List<int>();
	public List<int> obtained_items_silent = new List<int>();
	public List<int> remove_items = new List<int>();

	//  fx to play (choosed randomly)
	public List<AudioClip> fx_sounds = new List<AudioClip>();
	//  music to play (choosed randomly)
	public List<AudioClip> music_sounds = new List<AudioClip>();
	//  dialog to play (choosed randomly)
	public List<AudioClip> dialog_sounds = new List<AudioClip>();
	// Force fx sound to be played allways (some may require no overlap)
	public bool force_play_fx = false;
	// Force music sound to be played allways
	public bool force_play_music = false;
	// Force dialog sound to be played allways
	public bool force_play_dialog = false;

	// Tap need to be simulated
	public TapInteraction tap_simulation;
	
	/// <summary>
	/// The message indices default to -1; Action passes list_idx and msg_idx to MessageManager on
	/// every call.
	/// </summary>
	public GameMessage message = new GameMessage(-1, -1, 30);
		
	public List<MessageChain> message_chains = new List<MessageChain>();
	
	public string custom_event_function = String.Empty;
	public GameObject custom_event_script;
	
	public List<int> add_objectives = new List<int>();
	public List<int> complete_objectives = new List<int>();
	
	public int [] play_movies = new int [0];
	
	/// <summary>
	/// Negative values skip the step: game_static and change_scene are applied only when zero or
	/// above.
	/// </summary>
	public int game_static = -1;

	public int change_scene = -1;
	
	/// <summary>
	/// Applies every effect in a fixed order. The disable lists are handled after the enable lists,
	/// so an object listed in both ends inactive. Null entries are skipped, with a warning when
	/// owner is set.
	/// </summary>
	public void Action ()
	{
		// Enable objects
		foreach(GameObject go_active in complete_action_list_active)
		{
			if (go_active == null) 
			{
				if (owner != null)
				{
					Debug.LogWarning("empty game object in action active list "+owner.name); 
				}
			}
			else
			{
				go_active.active = true;
				if (go_active.renderer) go_active.renderer.enabled = true;
				// While CollidersUtils reports colliders as disabled, each newly activated
				// collider is also passed to CollidersUtils.Disable.
				if (CollidersUtils.IsDisabled())
				{
					if (go_active.collider) CollidersUtils.Disable(go_active.collider);
				}
			}
		}
		// Enable trees
		foreach(GameObject go_active in complete_action_tree_active)
		{
			if (go_active == null) 
			{
				if (owner != null)
				{
					Debug.LogWarning("empty game object in action active tree "+owner.name); 
				}
			}
			else
			{
				go_active.SetActiveRecursively(true);
				if (CollidersUtils.IsDisabled())
				{
					Collider[] childColliders = go_active.GetComponentsInChildren<Collider>();
					foreach(Collider childCollider in childColliders) CollidersUtils.Disable(childCollider);
				}
			}
		}

		// Disable objects
		foreach(GameObject go_dis in complete_action_list_disabled)
		{
			if (go_dis == null) 
			{
				if (owner != null)
				{
					Debug.LogWarning("empty game object in action disabled list "+owner.name); 
				}
			}
			else
			{
				go_dis.active = false;
			}
		}
		// Disable trees
		foreach(GameObject go_dis in complete_action_tree_disabled)
		{
			if (go_dis == null) 
			{
				if (owner != null)
				{
					Debug.LogWarning("empty game object in action disabled tree "+owner.name); 
				}
			}
			else
			{
				go_dis.SetActiveRecursively(false);
			}
		}
		// Play anims
		foreach(PackedSprite go_sprite in complete_action_play_anims)
		{
			if (go_sprite == null) 
			{
				if (owner != null)
				{
					Debug.LogWarning("empty game object in action play anims list "+owner.name); 
				}
			}
			else
			{
				// Only the first animation, index 0, is played, and sprites without animations are
				// skipped.
				if (go_sprite.animations.Length > 0)
				{
					go_sprite.PlayAnim(0, 0);
				}
			}
		}
		// Event signals
		if ((custom_event_script != null)
		    &&
		    (custom_event_function != null))
		{
			if (owner != null)
			{
				Debug.Log("call "+custom_event_function+" from "+custom_event_script+" object "+owner.name);
			}
			
			custom_event_script.SendMessage(custom_event_function);
		}
		
		// FX sound to play 
		if (fx_sounds.Count > 0)
		{
			// Random.Range with ints excludes the upper bound, so idx is always a valid index.
			// Without the force flag, the picked clip is skipped while it is already playing.
			int idx = UnityEngine.Random.Range(0, fx_sounds.Count);
			
			if (force_play_fx || (!AudioManager.IsPlaying(fx_sounds[idx])))
			{
				AudioManager.PlayClip(fx_sounds[idx], GameSound.SoundType.SoundType_FX);
			}
		}

		// Music sound to play 
		if (music_sounds.Count > 0)
		{
			int idx = UnityEngine.Random.Range(0, music_sounds.Count);
			
			if (force_play_music || (!AudioManager.IsPlaying(music_sounds[idx])))
			{
				AudioManager.PlayClip(music_sounds[idx], GameSound.SoundType.SoundType_Music);
			}
		}

		// Dialog sound to play 
		if (dialog_sounds.Count > 0)
		{
			int idx = UnityEngine.Random.Range(0, dialog_sounds.Count);
			
			if (force_play_dialog || (!AudioManager.IsPlaying(dialog_sounds[idx])))
			{
				AudioManager.PlayClip(dialog_sounds[idx], GameSound.SoundType.SoundType_Dialog);
			}
		}

		// Items to add
		HudManager.AddItem(obtained_items);
		// Silent items are added one at a time through AddItemSilent, after the whole
		// obtained_items list has been added.
		foreach(int id in obtained_items_silent)
		{
			HudManager.AddItemSilent(id);
		}
		// Items to remove
		foreach(int id in remove_items)
		{
			HudManager.RemoveItem(id);
		}
		
		// Activate static trigger
		if (game_static >= 0)
		{
			Debug.Log ("trigger "+game_static+" activate");
			
			GameStatics.Activate(game_static);
		}
		
		// Add objectives
		foreach(int idx in add_objectives)
		{
			Objectives.AddObjective(idx);	
		}
		// Remove objectives
		foreach(int idx in complete_objectives)
		{
			Objectives.RemoveObjective(idx);	
		}
		
		// Show message
		MessageManager.ShowMessage(message.list_idx, message.msg_idx);
		// Show message chain
		if (message_chains.Count > 0)
		{
			// A new handler object is created on each Action call that has chains. The listed
			// chains are added to its own list, and it is started with Process.
			GameObject go_chain = new GameObject("MsgChainHandler"); 
			MessageChainHandler handler = go_chain.AddComponent<MessageChainHandler>();
			handler.message_chains.AddRange(message_chains);
			handler.Process();
		}

		// Tap simulation
		if (tap_simulation != null)
		{
			tap_simulation.Action();
		}
		
		// Scene change
		if (change_scene >= 0)
		{
			// Movies are copied into AreaDummy.movies and played through AreaDummy.Load. With no
			// target scene, the current level is reloaded with them; for example, change_scene -1
			// and play_movies {4} loads Application.loadedLevel.
			if (play_movies.Length > 0)
			{
				AreaDummy.movies = new int [play_movies.Length];
				for (int i = 0; i < play_movies.Length; ++i)
				{
					AreaDummy.movies[i] = play_movies[i];
				}

				AreaDummy.Load(change_scene, true);
			}
			else
			{
				SceneTransition.ChangeScene(change_scene);
			}
		}
		else 
		{
			if (play_movies.Length > 0)
			{
				AreaDummy.movies = new int [play_movies.Length];
				for (int i = 0; i < play_movies.Length; ++i)
				{
					AreaDummy.movies[i] = play_movies[i];
				}

				AreaDummy.Load(Application.loadedLevel, true);
			}
		}
	}
}

[System.Serializable]
public class EventCondition
{
	/// <summary>
	/// When true, Triggered always returns false, so the chain never fires through this condition
	/// while it is set.
	/// </summary>
	public bool custom_completion;
	
	// Contitions to trigger
	public List<GameObject> complete_condition_list_active = new List<GameObject>();
	public List<GameObject> complete_condition_list_disabled = new List<GameObject>();
	public List<PackedSprite> complete_condition_ended_anims = new List<PackedSprite>();
	public List<int> complete_condition_static_triggers =  new List<int>();
	public List<MoveEvent> complete_condition_ended_move = new List<MoveEvent>();
	public List<MessageEvent> complete_condition_ended_messages = new List<MessageEvent>();
	
	public List<int> complete_condition_has_items = new List<int>();
	
	public float timer;
	
	// timer hold
	float c_timer;
	
	/// <summary>
	/// Reloads the countdown and restarts every listed MoveEvent. EventChain calls this in Awake
	/// and after each preserved action.
	/// </summary>
	public void Restart ()
	{
		c_timer = timer;
		
		foreach (MoveEvent move in complete_condition_ended_move)
		{
			move.Restart();
		}
	}
	
	/// <summary>
	/// Returns true only when every list is satisfied. Empty lists pass, so a condition with
	/// nothing listed and timer 0 succeeds on the first checked frame.
	/// </summary>
	public  bool Triggered ()
	{
		if (custom_completion)
		{
			return false;
		}

		foreach(GameObject go_active in complete_condition_list_active)
		{
			// A listed object counts only if it is active and, when it has a renderer, that
			// renderer is enabled.
			if (!go_active.active)
			{
				return false;
			}
			
			if ((go_active.renderer) && (!go_active.renderer.enabled))
			{
				return false;
			}
		}

		foreach(GameObject go_dis in complete_condition_list_disabled)
		{
			if (go_dis.active)
			{
				return false;
			}
		}
		
		// Completed animation callback
		foreach (PackedSprite sprite in complete_condition_ended_anims)
		{
			if (sprite.animations.Length > 0)
			{
				// Completed anim
				if (sprite.animations[0].GetCurPosition() < (sprite.animations[0].GetFrameCount() - 1))
				{
					return false;
				}
				
				// Complete loops
				if (sprite.animations[0].GetNumLoops() < sprite.animations[0].loopCycles)
				{
					return false;
				}
			}
		}
		
		// Static trigger
		foreach (int idx in complete_condition_static_triggers)
		{
			if (!GameStatics.IsActive(idx))
			{
				return false;
			}
		
			// Logged on every frame this trigger is active and all earlier checks have passed.
			Debug.Log ("trigger "+idx+" condition met");
		}
		
		// Completed move callback
		foreach (MoveEvent move in complete_condition_ended_move)
		{
			if (!move.Ended())
			{
				return false;
			}
		}

		// Completed message callback
		foreach (MessageEvent me in complete_condition_ended_messages)
		{
			if (!me.Ended())
			{
				return false;
			}
		}
		
		// Have item condition
		foreach (int id in complete_condition_has_items)
		{
			if (!HudManager.HasItem(id))
			{
				return false;
			}
		}
		
		// TIMERS: this should allways be at the end
		if (c_timer > 0)
		{
			// timer not finished
			c_timer -= Time.deltaTime;
			// The countdown only advances on frames where all other checks pass, and it is not
			// reset when they fail. For example, timer 2 needs about two seconds of such frames in
			// total before true is returned.
			return false;
		}
	
		return true; 
	}
}

/// <summary>
/// Subclasses can override CustomCondition, which is tested after the shared condition, and
/// CustomAction, which runs after the shared action.
/// </summary>
public class EventChain: MonoBehaviour 
{
	public EventCondition condition;
	
	public EventAction action;
	
	/// <summary>
	/// triggered stops further checks once the action has run; preserve clears it again so the
	/// event can repeat.
	/// </summary>
	public bool triggered;
	public bool preserve;
	
    virtual protected void CustomAction ()
	{	
	}
	virtual protected bool CustomCondition()
	{
		return true;
	}
	
	// Use this for initialization
	void Awake () 
	{
	    // Restart must run here: c_timer is a private field of a serializable class and is not
	    // saved, so it would otherwise start at zero and skip the timer wait.
	    condition.Restart();
		action.owner = gameObject;
	}
	
	public bool CheckCondition ()
	{
		// The condition, including its timer countdown, is evaluated only while not triggered, and
		// CustomCondition is called only after the condition succeeds.
		if (!triggered)
		if (condition.Triggered())
		if (CustomCondition())
		{
			return true;
		}
		return false;
	}
	
	public void DoAction ()
	{
		// Set before the action runs. With preserve it is cleared and the condition restarted, so
		// the timer counts down again before the next firing.
		triggered = true;
		
		action.Action();
		if (preserve)
		{
			triggered = false;
			condition.Restart();
		}
		
		CustomAction();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// No checks run and no timers advance while the game is inactive, a movie is playing or a
		// scene is loading.
		if (!Loading.game_active)
		{
			return;
		}
			
		if (AreaDummy.play_movie)
		{
			return;
		}

		if (SceneTransition.Loading())
		{
			return;
		}

		if (CheckCondition())
		{
			print ("triggered event "+name);
			DoAction();
		}
	}
}
