// The host's close-up windows and first minigames: in the village, one hotspot for each in a row,
// and behind it its window, which waits inactive until the hotspot is touched. A window's art is
// one sprite whose size gives the frame's size; a marker "<name>Done" in the location shows when
// its action runs, and stays, with the hotspot gone, on later visits. Also the prefabs the windows
// load: the frame, the close button, the zoom camera, the skip button and the completion sign.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	const int HELP = 2;
	// The story flags of the finished windows, one for each slot (0 to 17; the archery's are from
	// 18), so they stay finished.
	const int WINDOW_DONE = 0;
	static int zoom_slot;

	static partial void ZoomHotspots(GameObject location, int level)
	{
		if (level != VILLAGE) return;
		zoom_slot = 0;
		CupboardWindow(location);
		CookingWindow(location);
		KeysWindow(location, "KeyLock");
		KeysWindow(location, "JailDoor");
		DeskWindow(location);
		CrowsWindow(location);
		BooksWindow(location);
		SafeWindow(location);
		PillarsWindow(location);
		DiscsWindow(location);
		CompassWindow(location);
	}

	/// <summary>A window of type T behind a hotspot called name; a minigame starts as soon as it is shown.</summary>
	static T Window<T>(GameObject location, string name) where T : ZoomWindow
	{
		int flag = WINDOW_DONE + zoom_slot;
		float x = -450 + zoom_slot++ * 60;
		TapInteraction tap = Add<TapInteraction>(Box(name, location, x, -160, 50, 50, -5));
		GameObject win = Obj(name + "Window", location, 0, 0, -100);
		T zoom = Add<T>(win);
		tap.zoom_trigger = zoom;
		zoom.condition = new EventCondition();
		zoom.action = new EventAction();
		zoom.help_msgs = new List<MessageChain>();
		GameObject done = Art(name + "Done", location, x, -200, 40, 10, -5);
		done.active = false;
		zoom.action.complete_action_list_active.Add(done);
		Stays(location, name, zoom.action, flag).action.complete_action_list_disabled.Add(tap.gameObject);
		// Its size puts the frame (drawn by the top camera, in screen units) around the zoom
		// camera's view, so the frame's buttons lie outside the content.
		SpriteArt("Closeup", win, 0, 0, 830, 300, 20);
		Minigame mg = zoom as Minigame;
		if (mg != null)
		{
			mg.start_condition = new EventCondition();
			mg.start_action = new EventAction();
		}
		win.active = false;
		return zoom;
	}

	/// <summary>
	/// What an action shows and hides stays so after travel and a restart: the action sets the
	/// story flag, and a chain on the flag shows and hides the same again (at once on a later visit).
	/// </summary>
	static EventChain Stays(GameObject location, string name, EventAction action, int flag)
	{
		action.game_static = flag;
		EventChain chain = Chain(name + "Stays", location);
		chain.condition.complete_condition_static_triggers.Add(flag);
		chain.action.complete_action_list_active.AddRange(action.complete_action_list_active);
		chain.action.complete_action_list_disabled.AddRange(action.complete_action_list_disabled);
		return chain;
	}

	/// <summary>Objects of the window that stay off when it is shown, until the game turns them on.</summary>
	static void Hidden(ZoomWindow zoom, params GameObject[] gos)
	{
		List<GameObject> list = new List<GameObject>(zoom.dont_enable_list);
		foreach (GameObject go in gos)
		{
			go.active = false;
			list.Add(go);
		}
		zoom.dont_enable_list = list.ToArray();
	}

	static PackedSprite SpriteArt(string name, GameObject parent, float x, float y, float w, float h, float z = 0, int frames = 1)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		PackedSprite s = Sprite(go, name);
		s.animations[0].loopCycles = 0;
		s.animations[0].frameCount = frames;
		s.width = w;
		s.height = h;
		return s;
	}

	/// <summary>A touchable object inside a window whose tap runs an action.</summary>
	static EventAction Tap(string name, GameObject parent, float x, float y, float w, float h)
	{
		TapInteraction tap = Add<TapInteraction>(Box(name, parent, x, y, w, h, -5));
		tap.action = new EventAction();
		return tap.action;
	}

	static MessageChain HelpLine(int msg)
	{
		MessageChain line = new MessageChain();
		line.sound = AudioClip.Create("Help" + msg, 2);
		line.msg = new GameMessage(HELP, msg);
		line.has_character = false;
		return line;
	}

	// A plain close-up: tapping the lock opens the cupboard. Two help lines; HelpChanger picks the second.
	static void CupboardWindow(GameObject location)
	{
		ZoomWindow zoom = Window<ZoomWindow>(location, "Cupboard");
		GameObject win = zoom.gameObject;
		GameObject open = Art("CupboardOpen", win, 0, 0, 120, 100, 5);
		Hidden(zoom, open);
		GameObject lock_go = Box("Lock", win, 0, 0, 30, 30, -5);
		EventAction unlock = Add<TapInteraction>(lock_go).action = new EventAction();
		unlock.complete_action_list_active.Add(open);
		unlock.complete_action_list_disabled.Add(lock_go);
		zoom.condition.complete_condition_list_active.Add(open);
		zoom.help_msgs.Add(HelpLine(5));
		zoom.help_msgs.Add(HelpLine(6));
		HelpChanger help = Add<HelpChanger>(Obj("CupboardHelp", location));
		help.zoom = zoom;
		help.msg_idx = 1;
	}

	// Ingredients slide from right to left past the pot; two stages, the first with the tutorial.
	static void CookingWindow(GameObject location)
	{
		Cooking cook = Window<Cooking>(location, "Cauldron");
		cook.condition.custom_completion = true;
		GameObject win = cook.gameObject;
		cook.start_position = new Vector3(90, -40, -30);
		cook.end_position = new Vector3(-100, -40, -30);
		cook.bucket_position = new Vector3(-20, 20, -30);
		// The zone over the pot overlaps the ingredients in depth too, just behind them.
		cook.add_item = Box("OverPot", win, -20, -40, 40, 40, -29.6f).GetComponent<BoxCollider>();
		Art("Pot", win, -20, 20, 60, 40, 10);
		foreach (string name in new[] { "Carrot", "Onion" })
		{
			GameObject ing = Box(name, win, 90, -40, 20, 20, -30);
			Ingredient i = Add<Ingredient>(ing);
			i.ingredient_collider = Add<TapIngredient>(ing);
			cook.ingredient_pool.Add(i);
			Hidden(cook, ing);
		}
		for (int s = 0; s < 2; s++)
		{
			CookingStage stage = new CookingStage();
			stage.items.Add(0);
			if (s == 0) stage.items.Add(1);
			stage.bucket_add.Add(Art("Soup" + (s + 1), win, -20, 20 + s * 5, 50, 5, 5));
			cook.stages.Add(stage);
		}
		cook.stirr_anim = SpriteArt("Stir", win, -20, 20, 40, 20, 4, 5);
		cook.text_good = Text("GoodText", win, "", 0, 50, -40);
		cook.text_bad = Text("BadText", win, "", 0, 50, -40);
		GameObject box = SpriteArt("TutorialBox", win, 0, 0, 120, 30, -45).gameObject;
		Text("TutorialText", box, "");
		cook.text_box = box;
		cook.tutorial_arrow = Art("TutorialArrow", win, 0, 0, 10, 10, -45);
		cook.text_tutorial = new GameMessage(HELP, 7);
		cook.text_perfect = new GameMessage(HELP, 10);
		cook.text_toosoon = new GameMessage(HELP, 11);
		cook.text_toolate = new GameMessage(HELP, 12);
		cook.text_miss = new GameMessage(HELP, 13);
		Hidden(cook, cook.stirr_anim.gameObject, cook.text_good.gameObject, cook.text_bad.gameObject, box, cook.tutorial_arrow);
	}

	// Two keys and a hole. The lock (KeysMinigame) plays them; the jail door (JailKeysMinigame)
	// has the same keys and is finished by its skip button.
	static void KeysWindow(GameObject location, string name)
	{
		Minigame mg = name == "KeyLock" ? (Minigame)Window<KeysMinigame>(location, name) : Window<JailKeysMinigame>(location, name);
		mg.condition.custom_completion = true;
		GameObject win = mg.gameObject;
		// The hole overlaps a held key (at z -10) in depth too, just behind it.
		BoxCollider hole = Box("Hole", win, -60, 0, 20, 20, -9.6f).GetComponent<BoxCollider>();
		KeysMinigame keys = mg as KeysMinigame;
		if (keys != null)
		{
			keys.hole = hole;
			keys.hole_anim = Art("HoleGlow", win, -60, 0, 24, 24, 4);
			keys.tap_to_rotate = Art("TapToRotate", win, 0, 0, 30, 8, -15);
			keys.insert_ready = Art("InsertReady", win, 0, 0, 30, 8, -15);
		}
		for (int i = 1; i <= 2; i++)
		{
			float x = i * 50 - 20;
			FlipKey key = Add<FlipKey>(Box("Key" + i, win, x, -30, 16, 40, -10));
			key.key_normal = Art("Key" + i + "Held", win, x, -30, 16, 40, -10);
			key.key_flipped = Art("Key" + i + "Flipped", win, x, -30, 16, 40, -10);
			key.good_anim_normal = SpriteArt("Key" + i + "Turns", win, -60, 0, 20, 20, -12, 10);
			key.good_anim_flipped = key.good_anim_normal;
			key.bad_anim_normal = SpriteArt("Key" + i + "Jams", win, -60, 0, 20, 20, -12, 10);
			key.bad_anim_flipped = key.bad_anim_normal;
			Hidden(mg, key.good_anim_normal.gameObject, key.bad_anim_normal.gameObject);
		}
	}

	// Two drawers: what each holds shows when it is opened; the skip shows both.
	static void DeskWindow(GameObject location)
	{
		DeskMinigame desk = Window<DeskMinigame>(location, "Desk");
		GameObject win = desk.gameObject;
		desk.go1 = Art("Letter", win, -40, 0, 30, 20, -5);
		desk.go2 = Art("Seal", win, 40, 0, 20, 20, -5);
		Hidden(desk, desk.go1, desk.go2);
		Tap("LeftDrawer", win, -40, -40, 50, 20).complete_action_list_active.Add(desk.go1);
		Tap("RightDrawer", win, 40, -40, 50, 20).complete_action_list_active.Add(desk.go2);
		Tap("Inkwell", win, 0, 30, 20, 20);
		desk.condition.complete_condition_list_active.Add(desk.go1);
		desk.condition.complete_condition_list_active.Add(desk.go2);
	}

	// Crows on a field (a window with no frame: the ExitZoom button closes it); each flies off when tapped.
	static void CrowsWindow(GameObject location)
	{
		CrowsMinigame crows = Window<CrowsMinigame>(location, "Field");
		crows.has_frame = false;
		GameObject win = crows.gameObject;
		Tap("Scarecrow", win, 0, -30, 30, 50);
		for (int i = 1; i <= 3; i++)
		{
			GameObject crow = Box("Crow" + i, win, -90 + i * 45, 30, 30, 20, -6);
			Add<TapInteraction>(crow).action = new EventAction();
			crow.GetComponent<TapInteraction>().action.complete_action_list_disabled.Add(crow);
			crows.condition.complete_condition_list_disabled.Add(crow);
		}
	}

	// Three books by a candle: the first and the third must be open, the second closed.
	static void BooksWindow(GameObject location)
	{
		MinigameBooks books = Window<MinigameBooks>(location, "Bookshelf");
		// It starts (and can be skipped) once the candle is lit.
		GameObject flame = Art("Flame", books.gameObject, 90, 40, 10, 20, -5);
		Hidden(books, flame);
		Tap("Candle", books.gameObject, 90, 20, 20, 30).complete_action_list_active.Add(flame);
		books.start_condition.complete_condition_list_active.Add(flame);
		for (int i = 1; i <= 3; i++)
		{
			GameObject book = Box("Book" + i, books.gameObject, -90 + i * 45, 0, 30, 50, -5);
			BookTrigger trigger = Add<BookTrigger>(book);
			trigger.closed_book = Art("Book" + i + "Closed", book, 0, 0, 1, 1);
			trigger.opened_book = Art("Book" + i + "Open", book, 0, 0, 1, 1);
			Hidden(books, trigger.opened_book);
			if (i == 2) books.condition.complete_condition_list_disabled.Add(trigger.opened_book);
			else books.condition.complete_condition_list_active.Add(trigger.opened_book);
		}
	}

	// Three lock buttons; each switches itself and the ones beside it. All down opens the safe.
	// Its camera has a size of its own, wider than the others'.
	static void SafeWindow(GameObject location)
	{
		SafeMinigame safe = Window<SafeMinigame>(location, "Safe");
		safe.zoom_camera_custom_size = true;
		safe.zoom_camera_size = 100;
		SafeLockButton[] locks = new SafeLockButton[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = Box("Lock" + (i + 1), safe.gameObject, -50 + i * 50, 0, 30, 30, -5);
			locks[i] = Add<SafeLockButton>(go);
			locks[i].state1 = Art("Lock" + (i + 1) + "Up", go, 0, 0, 1, 1);
			locks[i].state2 = Art("Lock" + (i + 1) + "Down", go, 0, 0, 1, 1);
			Hidden(safe, locks[i].state2);
			safe.condition.complete_condition_list_active.Add(locks[i].state2);
		}
		locks[0].neighbours = new[] { locks[0], locks[1] };
		locks[1].neighbours = new[] { locks[0], locks[1], locks[2] };
		locks[2].neighbours = new[] { locks[1], locks[2] };
	}

	// Four pillars pressed in the order 3, 1, 4, 2 open the passage; a wrong order shakes them.
	static void PillarsWindow(GameObject location)
	{
		PillarsMinigame pillars = Window<PillarsMinigame>(location, "Pillars");
		GameObject win = pillars.gameObject;
		PillarsSequence seq = Add<PillarsSequence>(Obj("Sequence", win));
		seq.correct_sequence = new[] { 2, 0, 3, 1 };
		GameObject open = Art("PassageOpen", win, 0, 40, 60, 20, -5);
		GameObject shake = Art("PillarsShake", win, 0, 40, 60, 20, -6);
		Hidden(pillars, open, shake);
		seq.finish_action = new EventAction();
		seq.finish_action.complete_action_list_active.Add(open);
		seq.finish_action.complete_action_list_disabled.Add(shake);
		seq.wrong_action = new EventAction();
		seq.wrong_action.complete_action_list_active.Add(shake);
		for (int i = 0; i < 4; i++)
		{
			AddPillar p = Add<AddPillar>(Box("Pillar" + (i + 1), win, -75 + i * 50, -20, 30, 60, -5));
			p.sequence = seq;
			p.number = i;
			p.action = new EventAction();
		}
		pillars.condition.complete_condition_list_active.Add(open);
	}

	// Five discs in a cross (colour 0 red, 1 blue); the middle one shares a quarter with each of
	// the others (quarter 0 east, 1 north, 2 west, 3 south). The middle disc solves it with blue
	// to the east; one turn of it does.
	static void DiscsWindow(GameObject location)
	{
		ColorDiscsMinigame mg = Window<ColorDiscsMinigame>(location, "Discs");
		GameObject win = mg.gameObject;
		string[] names = { "Middle", "East", "North", "West", "South" };
		float[] xs = { 0, 40, 0, -40, 0 }, ys = { 0, 0, 40, 0, -40 };
		foreach (string n in names)
		{
			int i = mg.discs.Count;
			RotationDisc d = Add<RotationDisc>(Box(n + "Disc", win, xs[i], ys[i], 30, 30, -5));
			d.solution = new int[0];
			mg.discs.Add(d);
		}
		RotationDisc mid = mg.discs[0];
		mid.neighbour = new[] { mg.discs[1], mg.discs[2], mg.discs[3], mg.discs[4] };
		for (int j = 0; j < 4; j++) mid.neighbour[j].neighbour[(j + 2) % 4] = mid;
		mid.colors = new[] { 0, 0, 0, 1 };
		mid.solution = new[] { 1, 0, 0, 0 };
		mg.discs[4].colors = new[] { 0, 1, 0, 0 };
		mg.pool = new ColorPool[2];
		for (int c = 0; c < 2; c++)
		{
			mg.pool[c] = new ColorPool();
			for (int q = 0; q < 4; q++)
			{
				mg.pool[c].pool_obj[q] = Art((c == 0 ? "Red" : "Blue") + q, win, 0, 0, 15, 15, -8);
				Hidden(mg, mg.pool[c].pool_obj[q]);
			}
		}
		GameObject open = Art("DiscsOpen", win, 0, 60, 40, 10, -5);
		Hidden(mg, open);
		mg.correct_rotation = new EventAction();
		mg.correct_rotation.complete_action_list_active.Add(open);
		mg.condition.complete_condition_list_active.Add(open);
	}

	// Two rings turned by their handles (east of the centre); the needle points at their mean
	// angle, and north solves it. The needle starts south.
	static void CompassWindow(GameObject location)
	{
		CompassMinigame mg = Window<CompassMinigame>(location, "Compass");
		mg.condition.custom_completion = true;
		GameObject win = mg.gameObject;
		string[] rings = { "InnerRing", "OuterRing" };
		for (int i = 0; i < 2; i++)
		{
			GameObject ring = Art(rings[i], win, 0, 0, 1, 1, -5 + i);
			GameObject handle = Obj(rings[i] + "Handle", win, 30 + i * 20, 0, -12);
			handle.AddComponent<MeshRenderer>();
			Add<SphereCollider>(handle).radius = 6;
			Add<RotateCompass>(handle).rotate_object = ring;
		}
		mg.compass = Art("Needle", win, 0, 0, 1, 1, -8);
		mg.disc_rotate = new[] { AudioClip.Create("RingTurns1", 1), AudioClip.Create("RingTurns2", 1) };
		mg.compass.transform.localEulerAngles = new Vector3(0, 0, 180);
	}

	// The frame of a close-up: its edges, stretched and placed by ZoomWindow, and its buttons.
	static GameObject Prefab_Frame()
	{
		GameObject frame = Obj("Frame");
		Add<FrameBounds>(frame);
		foreach (string part in new[] { "Bottom", "BottomLeft", "BottomRight", "Left", "Right", "Top", "TopLeft", "TopRight" })
			SpriteArt(part, frame, 0, 0, 10, 10);
		GameObject close = Box("CloseButton", frame, 0, 0, 30, 30, -20);
		Sprite(close, "close").width = 30;
		close.GetComponent<PackedSprite>().height = 30;
		Add<ExitZoom>(close);
		GameObject help = Box("HelpButton", frame, 0, 0, 30, 30, -20);
		Sprite(help, "help").width = 30;
		help.GetComponent<PackedSprite>().height = 30;
		Add<ZoomHelp>(help);
		return frame;
	}

	// The close button of a window without a frame, top left of the screen.
	static GameObject Prefab_ExitZoom()
	{
		GameObject exit = Box("ExitZoom", null, -440, 250, 60, 60, -50);
		Add<ExitZoom>(exit);
		return exit;
	}

	// The camera that draws the Zoom layer; ZoomWindow fits it to the window.
	static GameObject Prefab_ZoomCamera()
	{
		GameObject go = Obj("ZoomCamera");
		Camera(go, "Zoom").depth = 1;
		go.camera.orthographicSize = 70;
		go.transform.localPosition = new Vector3(0, 0, -600);
		Add<PinchZoom>(go);
		return go;
	}

	// The skip button of a minigame (and of a hidden-object scene), bottom right of the screen.
	static GameObject Prefab_skip_minigame()
	{
		GameObject skip = Box("skip_minigame", null, 440, -170, 100, 40, -50);
		Label(skip, "Skip");
		Add<SkipButton>(skip);
		return skip;
	}

	// The sign that a puzzle is solved, over the window until it closes.
	static GameObject Prefab_PuzzleCompleted()
	{
		GameObject go = Obj("PuzzleCompleted", null, 0, 0, -300);
		go.layer = LayerMask.NameToLayer("ZoomTop");
		go.AddComponent<MeshRenderer>();
		Add<DisplayAndDisable>(go).time = 2.5f;
		return go;
	}
}
