// The host's other minigames and scene puzzles: in the village, one hotspot for each in a row
// under the market, and behind it its window (built by Window<T> of Scenes.Zoom.cs, whose
// "<name>Done" marker shows when its action runs). Items handed in come from the HUD's bar:
// the coin is the clock's small gear, the ropes bring the house's planks to its bar.
using UnityEngine;

public static partial class Scenes
{
	static int minigame_slot;

	static partial void MinigameHotspots(GameObject location, int level)
	{
		if (level != VILLAGE) return;
		minigame_slot = 0;
		ClockWindow(location);
		HouseWindow(location);
		ShelfWindow(location);
		SlidingWindow(location);
		DialsWindow(location);
		FishWindow(location);
		ForgeWindow(location);
	}

	/// <summary>A window of type T whose hotspot and done marker stand in this part's row.</summary>
	static T MgWindow<T>(GameObject location, string name) where T : ZoomWindow
	{
		T zoom = Window<T>(location, name);
		float x = -160 + minigame_slot++ * 50;
		location.transform.Find(name).localPosition = new Vector3(x, -105, -5);
		location.transform.Find(name + "Done").localPosition = new Vector3(x, -130, -5);
		return zoom;
	}

	/// <summary>A collider with depth, so that what is held in front of it overlaps it.</summary>
	static GameObject DeepBox(string name, GameObject parent, float x, float y, float w, float h, float z, float depth)
	{
		GameObject go = Box(name, parent, x, y, w, h, z);
		go.GetComponent<BoxCollider>().size = new Vector3(w, h, depth);
		return go;
	}

	// The clock: the axle turns a large gear on the first place, which turns a small one on the
	// second. The large gear starts on a spare place; the small one comes from the coin in the bar.
	static void ClockWindow(GameObject location)
	{
		GearsMinigame mg = MgWindow<GearsMinigame>(location, "Clock");
		mg.condition.custom_completion = true;
		// Not skippable at first: only then does a taken place hide its hint, so the coin can't go
		// on a place that holds a gear.
		mg.skippable = false;
		GameObject win = mg.gameObject;
		GameObject axle = Art("Axle", win, -75, 0, 10, 10, -2);
		Add<ConstantRotation>(axle);
		mg.rotation_root = Add<GearRotation>(axle);
		string[] names = { "LargePlace", "SmallPlace", "SparePlace" };
		float[] xs = { -35, 25, 60 }, ys = { 0, 0, -45 };
		GearPlacement[] places = new GearPlacement[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject go = DeepBox(names[i], win, xs[i], ys[i], 40, 40, 0, 2.5f);
			places[i] = Add<GearPlacement>(go);
			places[i].hold_gear_idx = -1;
			Add<GearRotation>(go);
		}
		// Each place has a hint, shown while it is free; only the small gear's one takes the coin.
		places[0].place_gear = Add<PlaceGear>(Art("LargeHint", places[0].gameObject, 0, 0, 40, 40, 2));
		places[2].place_gear = Add<PlaceGear>(Art("SpareHint", places[2].gameObject, 0, 0, 40, 40, 2));
		mg.rotation_root.neighbours.Add(Link(places[0], Gear.GearType.GearType_Large));
		places[0].GetComponent<GearRotation>().neighbours.Add(Link(places[1], Gear.GearType.GearType_Small));
		// Gears in the order of the window's children: the large one is 0.
		Gear large = MakeGear("LargeGear", win, Gear.GearType.GearType_Large, places[0]);
		large.transform.localPosition = new Vector3(60, -45, -1);
		places[2].hold_gear_idx = 0;
		Hidden(mg, places[2].place_gear.gameObject);
		Gear small = MakeGear("SmallGear", win, Gear.GearType.GearType_Small, places[1]);
		Hidden(mg, small.gameObject);
		// The coin dropped on the small gear's place puts the small gear there.
		GameObject hint = Box("GearHint", places[1].gameObject, 0, 0, 40, 40, 2);
		PlaceGear place = Add<PlaceGear>(hint);
		place.placement = places[1];
		places[1].place_gear = place;
		EventAction put = new EventAction();
		put.custom_event_script = hint;
		put.custom_event_function = "PlaceSmallGear";
		Use(hint, COIN, put, false);
		// Once the coin is in, no hint takes an item any more, and the gears may be skipped.
		GameObject skip = Box("GearsSkippable", win, 0, 0, 1, 1, 5);
		Hidden(mg, skip);
		put.tap_simulation = Add<TapInteraction>(skip);
		put.tap_simulation.action = new EventAction();
		put.tap_simulation.action.custom_event_script = win;
		put.tap_simulation.action.custom_event_function = "MakeSkippable";
	}

	static RotationNeighbour Link(GearPlacement place, Gear.GearType type)
	{
		RotationNeighbour n = new RotationNeighbour();
		n.rotation = place.GetComponent<GearRotation>();
		n.gear_type = type;
		return n;
	}

	static Gear MakeGear(string name, GameObject win, Gear.GearType type, GearPlacement own)
	{
		Gear g = Add<Gear>(Box(name, win, 0, 0, 30, 30, -1));
		g.gear_type = type;
		g.placements.Add(own);
		Add<ConstantRotation>(g.gameObject).enabled = false;
		return g;
	}

	// The house: two gaps in the wall; the ropes dropped on the wall bring two planks to the bar
	// under it, and each plank goes from the bar into its own gap.
	static void HouseWindow(GameObject location)
	{
		HouseMinigame mg = MgWindow<HouseMinigame>(location, "House");
		mg.condition.custom_completion = true;
		GameObject win = mg.gameObject;
		mg.place_sound = AudioClip.Create("PlacePlank", 1);
		GameObject wall = Box("Wall", win, 0, 30, 160, 60, 5);
		Art("PlankBar", win, 0, -45, 160, 40, 5);
		mg.items_actions = new EventAction[2];
		for (int i = 0; i < 2; i++)
		{
			float x = i == 0 ? -40 : 40;
			string n = "Plank" + (i + 1);
			WoodPlacement gap = Add<WoodPlacement>(Box("Gap" + (i + 1), win, x, 30, 30, 20, -5));
			WoodPlankScene plank = Add<WoodPlankScene>(Box(n, win, x, -45, 40, 30, -6));
			plank.placement = gap;
			WoodPlankHUD bar = Add<WoodPlankHUD>(Box(n + "Bar", win, x, -45, 40, 30, -6));
			bar.plank = plank;
			Hidden(mg, plank.gameObject, bar.gameObject);
			mg.items_actions[i] = new EventAction();
			mg.items_actions[i].complete_action_list_active.Add(bar.gameObject);
		}
		ItemInteraction takes = Use(wall, ROPE, new EventAction(), true);
		takes.multiple_items = true;
		takes.items_listener = mg;
	}

	// The shelf: a jug and a cup, each with its own spot.
	static void ShelfWindow(GameObject location)
	{
		ObjectPlacementMinigame mg = MgWindow<ObjectPlacementMinigame>(location, "Shelf");
		mg.condition.custom_completion = true;
		GameObject win = mg.gameObject;
		foreach (string n in new[] { "Jug", "Cup" })
		{
			float x = n == "Jug" ? -40 : 40;
			ObjectPosition spot = Add<ObjectPosition>(Box(n + "Spot", win, x, 30, 30, 30, 0));
			GameObject go = Box(n, win, x * 1.5f, -40, 30, 40, -5);
			MinigameObject obj = Add<MinigameObject>(go);
			obj.object_position = new[] { spot };
			obj.placement_action = new EventAction();
			obj.start_pos = go.transform.localPosition;
		}
	}

	// Sliding blocks: the bolt slides right to its end once the bar, which blocks its way, is
	// slid up to its own end. Its camera looks a little above the window's middle.
	static void SlidingWindow(GameObject location)
	{
		PuzzleDragMinigame mg = MgWindow<PuzzleDragMinigame>(location, "Sliding");
		GameObject win = mg.gameObject;
		mg.zoom_camera_pos = new Vector3(0, 10, -600);
		mg.skip_action = new EventAction();
		Art("RightEnd", win, 95, 0, 2, 2, 5);
		Art("TopEnd", win, 0, 65, 2, 2, 5);
		Block(mg, "Bolt", -60, 0, true, -60, 50, 50);
		Block(mg, "Bar", 0, 0, false, 0, 40, 40);
	}

	static void Block(PuzzleDragMinigame mg, string name, float x, float y, bool horizontal, float min, float max, float correct)
	{
		PuzzleDragObject b = Add<PuzzleDragObject>(Box(name, mg.gameObject, x, y, 30, 30, -5));
		b.horizontal = horizontal;
		b.min_bound = min;
		b.max_bound = max;
		b.correct_pos = correct;
		b.move_clip = AudioClip.Create("Slide", 1);
		GameObject home = Art(name + "Home", mg.gameObject, horizontal ? correct : x, horizontal ? y : correct, 30, 30, 2);
		Hidden(mg, home);
		b.correct_action = new EventAction();
		b.correct_action.complete_action_list_active.Add(home);
		mg.condition.complete_condition_list_active.Add(home);
		// A skip leaves what a solve does: each block at its end, drawn there by its home.
		mg.skip_action.complete_action_list_disabled.Add(b.gameObject);
		mg.skip_action.complete_action_list_active.Add(home);
	}

	// Two dials (each starts at a random eighth) and the lever that tries them: the first must
	// point up (0), the second down (180).
	static void DialsWindow(GameObject location)
	{
		DialsMinigame mg = MgWindow<DialsMinigame>(location, "Dials");
		mg.condition.custom_completion = true;
		GameObject win = mg.gameObject;
		for (int i = 0; i < 2; i++)
		{
			Dial d = Add<Dial>(Box("Dial" + (i + 1), win, -50 + i * 50, 10, 30, 30, -5));
			d.target_angle = i * 180;
			d.click_sound = AudioClip.Create("DialClick", 1);
		}
		DialsHandle lever = Add<DialsHandle>(Box("Lever", win, 70, 0, 20, 60, -5));
		lever.handle = Art("LeverArm", win, 70, 0, 6, 40, -6);
		lever.wheel = Art("Wheel", win, 70, -45, 20, 20, -6);
		lever.handle_angle = 45;
		lever.wheel_angle = 180;
		lever.sound = AudioClip.Create("Lever", 1);
	}

	// The fish stall: the carp is the one to weigh; a fish on the scale shows there and can be
	// taken back.
	static void FishWindow(GameObject location)
	{
		ZoomWindow zoom = MgWindow<ZoomWindow>(location, "FishStall");
		GameObject win = zoom.gameObject;
		FishManager fm = Add<FishManager>(Obj("Fishmonger", win));
		fm.fish_sound = AudioClip.Create("Fish", 1);
		fm.fish_placement = DeepBox("Scale", win, 50, 0, 50, 30, 0, 10).GetComponent<BoxCollider>();
		GameObject pan = Art("ScalePan", win, 50, 0, 50, 4, 1);
		Art("Basket", win, -60, 40, 30, 20, 1);
		string[] names = { "Trout", "Carp" };
		for (int i = 0; i < 2; i++)
		{
			Fish f = Add<Fish>(Box(names[i], win, -60 + i * 40, -40, 30, 15, -5));
			f.scale_fish = Add<ScaleFish>(Box(names[i] + "OnScale", win, 40 + i * 20, 5, 20, 10, -6));
			f.scale_fish.parent = pan;
			Hidden(zoom, f.scale_fish.gameObject);
			fm.fish.Add(f);
		}
		zoom.condition.complete_condition_list_active.Add(fm.fish[1].scale_fish.gameObject);
		zoom.condition.complete_condition_list_disabled.Add(fm.fish[0].scale_fish.gameObject);
	}

	// The forge: pressing the tongs picks them up; carried over the ember they take it, and let
	// go over the crucible they drop it in. Let go anywhere else, they go back to the table.
	static void ForgeWindow(GameObject location)
	{
		ZoomWindow zoom = MgWindow<ZoomWindow>(location, "Forge");
		GameObject win = zoom.gameObject;
		GameObject on_table = Art("TongsOnTable", win, -75, 0, 40, 20, 1);
		GameObject tongs = Box("Tongs", win, -75, 0, 40, 20, -5);
		GameObject held = DeepBox("HeldTongs", win, -75, 0, 20, 20, -8, 20);
		CursorTongs ct = Add<CursorTongs>(held);
		Hidden(zoom, held);
		ct.original_item = on_table;
		ct.original_event = tongs;
		ct.revert = tongs.GetComponent<BoxCollider>();
		GameObject ember = DeepBox("Ember", win, -20, 0, 16, 16, -4, 20);
		Add<GameDataSaver>(ember);
		ct.pick_item = ember.GetComponent<BoxCollider>();
		ct.release_item = DeepBox("Crucible", win, 50, 0, 40, 30, -4, 20).GetComponent<BoxCollider>();
		Art("Anvil", win, 5, -15, 30, 15, 1);
		GameObject melt = Art("Melting", win, 50, 0, 40, 30, -5);
		Hidden(zoom, melt);
		ct.release_action = new EventAction();
		ct.release_action.complete_action_list_active.Add(melt);
		ct.release_action.complete_action_list_disabled.Add(ember);
		TapInteraction take = Add<TapInteraction>(tongs);
		take.action = new EventAction();
		take.out_action = new EventAction();
		take.over_action = new EventAction();
		take.over_action.complete_action_list_disabled.Add(on_table);
		take.over_action.complete_action_list_disabled.Add(tongs);
		take.over_action.complete_action_list_active.Add(held);
		take.over_action.custom_event_script = held;
		take.over_action.custom_event_function = "Pick";
		zoom.condition.complete_condition_list_active.Add(melt);
	}
}
