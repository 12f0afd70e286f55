// The host's story parts of a location: in the village a purse and a gold cache to pick up, a
// wanted poster, a beggar who takes gold and a diary that opens the journal (AreaSpecific's message
// targets), and the gate: a tap sets its flag and creaks, an event chain lifts its bar (MoveEvent)
// and swings it, and a second chain, when the bar is up, opens it, completes the goal that the
// arrival chain gave and unlocks a journal page. In the forest a cave whose tap plays a movie and goes back
// to the village. The prefabs: the yellow fly, the poster and quill effects, the journal, the
// sparkle over a hotspot and the particles over one.
using UnityEngine;

public static partial class Scenes
{
	// The gate's story flags: tapped, and open (kept for later visits); the goal it completes.
	public const int GATE_PUSHED = 42, GATE_OPEN = 43, GOAL_GATE = 2;
	// The flags of the things picked up, so they stay gone.
	public const int PURSE_TAKEN = 44, CACHE_TAKEN = 45, POSTER_TAKEN = 46, STUMP_TAKEN = 47;

	static partial void StoryHotspots(GameObject location, int level)
	{
		if (level == FOREST)
		{
			// The cave plays the "way back" movie and loads the village.
			EventAction back = StoryTap("Cave", location, 0, 50, 120, 100);
			back.play_movies = new int[] { 2 };
			back.change_scene = VILLAGE;
			Gives("Stump", location, -150, 50, "FindGoldCache", STUMP_TAKEN).has_particles = true;
			return;
		}
		if (level != VILLAGE) return;

		Gives("Purse", location, 240, 250, "AddGold", PURSE_TAKEN);
		Gives("GoldCache", location, 330, 250, "FindGoldCache", CACHE_TAKEN).has_particles = true;
		Gives("WantedPoster", location, 240, 160, "AddPoster", POSTER_TAKEN);
		EventAction beg = StoryTap("Beggar", location, 330, 160, 60, 80);
		beg.custom_event_script = location;
		beg.custom_event_function = "SpendGold";
		EventAction read = StoryTap("Diary", location, 330, -40, 50, 50);
		read.custom_event_script = location;
		read.custom_event_function = "OpenJournal";

		// An open gate stays open on later visits, and gives no goal again (first, so that the
		// chains below don't run again).
		EventChain stays = Chain("GateStaysOpen", location);
		stays.condition.complete_condition_static_triggers.Add(GATE_OPEN);

		// Arrival: a second in, the gate becomes a goal, until the gate is open.
		EventChain arrival = Chain("Arrival", location);
		arrival.condition.timer = 1;
		arrival.action.add_objectives.Add(GOAL_GATE);

		// The gate: its tap sets the flag and creaks.
		GameObject gate = Box("Gate", location, 250, 50, 80, 100);
		EventAction push = StoryAction(Add<TapInteraction>(gate));
		push.game_static = GATE_PUSHED;
		push.fx_sounds.Add(AudioClip.Create("GateCreak", 1));
		GameObject bar = Art("GateBar", gate, 0, 0, 80, 10, -1);
		MoveEvent lift = Add<MoveEvent>(bar);
		lift.destination = new Vector3(0, 60, -1);
		lift.speed = 60;
		bar.active = false;
		PackedSprite swing = Sprite(Art("GateSwing", location, 250, 50, 80, 100, 1), "swing");
		swing.animations[0].frameCount = 10;
		swing.animations[0].loopCycles = 0;
		GameObject open = Art("GateOpen", location, 250, 50, 80, 100, 1);
		open.active = false;
		GameObject bio = Obj("GateBio", location);
		Add<JournalBiosUnlock>(bio).idx = 0;
		bio.active = false;

		// The flag lifts the bar and swings the gate.
		EventChain lifts = Chain("GateLifts", location);
		lifts.condition.complete_condition_static_triggers.Add(GATE_PUSHED);
		lifts.action.complete_action_list_active.Add(bar);
		lifts.action.complete_action_play_anims.Add(swing);
		lifts.action.message = new GameMessage(0, 50);

		// When the bar is up and the swing ended, the gate is open: the goal is done and the
		// journal gets a page.
		EventChain opens = Chain("GateOpens", location);
		opens.condition.complete_condition_ended_move.Add(lift);
		opens.condition.complete_condition_ended_anims.Add(swing);
		opens.condition.complete_condition_list_active.Add(bar);
		opens.action.game_static = GATE_OPEN;
		opens.action.complete_objectives.Add(GOAL_GATE);
		opens.action.complete_action_list_active.Add(bio);
		opens.action.music_sounds.Add(AudioClip.Create("GateTune", 5));

		stays.action.complete_action_list_disabled.AddRange(new[] { gate, swing.gameObject, arrival.gameObject, lifts.gameObject, opens.gameObject });
		stays.action.complete_action_list_active.Add(open);
	}

	/// <summary>An event chain with the condition and action that the engine's serializer gives it.</summary>
	static EventChain Chain(string name, GameObject location)
	{
		EventChain chain = Add<EventChain>(Obj(name, location));
		chain.condition = new EventCondition();
		chain.action = new EventAction();
		return chain;
	}

	/// <summary>A sparkling hotspot that sends one of AreaSpecific's messages to the location and goes for good.</summary>
	static TapInteraction Gives(string name, GameObject location, float x, float y, string message, int flag)
	{
		GameObject go = Box(name, location, x, y, 60, 60);
		TapInteraction tap = Add<TapInteraction>(go);
		EventAction take = StoryAction(tap);
		take.custom_event_script = location;
		take.custom_event_function = message;
		take.complete_action_list_disabled.Add(go);
		take.game_static = flag;
		Gone(location, go, flag);
		return tap;
	}

	static EventAction StoryTap(string name, GameObject location, float x, float y, float w, float h)
	{
		return StoryAction(Add<TapInteraction>(Box(name, location, x, y, w, h)));
	}

	static EventAction StoryAction(TapInteraction tap)
	{
		tap.action = new EventAction();
		tap.over_action = new EventAction();
		tap.out_action = new EventAction();
		return tap.action;
	}

	// The yellow fly: a tap catches it (into the hint jar).
	static GameObject Prefab_YellowFly()
	{
		GameObject go = Box("YellowFly", null, 0, 0, 30, 30, -20);
		Sprite(go, "fly");
		Add<YellowFly>(go).catch_sound = AudioClip.Create("FlyCaught", 1);
		return go;
	}

	// The effects of a taken poster and of a new journal page: shown for a moment.
	static GameObject Prefab_Poster() { return Effect("Poster", 0, 0, 200, 260); }
	static GameObject Prefab_Quill() { return Effect("Quill", 350, 340, 60, 60); }

	static GameObject Effect(string name, float x, float y, float w, float h)
	{
		GameObject go = Art(name, null, x, y, w, h, -150);
		Sprite(go, "show").animations[0].loopCycles = 0;
		Add<DisplayAndDisable>(go).time = 2;
		return go;
	}

	// The journal: its biography pages (shown once unlocked) and the close button.
	static GameObject Prefab_Journal()
	{
		GameObject root = Obj("JournalBook", null, 0, 0, -200);
		Art("JournalBackground", root, 0, 0, 800, 600, 5);
		string[] bios = { "The gatekeeper", "Will Scarlet", "The miller" };
		for (int i = 0; i < bios.Length; i++)
		{
			GameObject page = Obj("Bio" + i, root, -200 + i * 200, 0);
			Add<JournalBioPage>(page);
			Text("BioText", page, bios[i]);
		}
		GameObject close = Box("JournalClose", root, 330, -250, 120, 40, -2);
		Label(close, "Close");
		Add<JournalClose>(close);
		root.SetActiveRecursively(false);
		return root;
	}

	// The sparkle over a hotspot (TapInteraction shows it now and then).
	static GameObject Prefab_AnimInteract()
	{
		GameObject go = Art("AnimInteract", null, 0, 0, 40, 40);
		Sprite(go, "sparkle");
		Add<AnimInteract>(go);
		return go;
	}

	// The particles over a hotspot: one play, then off until TapInteraction plays them again.
	static GameObject Prefab_ParticlesTrigger()
	{
		GameObject go = Art("ParticlesTrigger", null, 0, 0, 40, 40);
		PackedSprite s = Sprite(go, "particles");
		s.animations[0].frameCount = 15;
		s.animations[0].loopCycles = 0;
		Add<ParticlesTrigger>(go);
		return go;
	}
}
