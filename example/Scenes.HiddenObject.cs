// The host's hidden-object scene: the village market stall, opened by its hotspot, with the items
// to find (a three-part group and single items, dealt from the imperative and random groups), the
// hint jar to collect, and the prefabs that HiddenObject, HOFound and HintsManager load (frame,
// list camera, list labels, list HUD, found effect, completed banner, hint). The names of the
// items come from Resources/Localization/English/HiddenObjects.txt, section "#market". Items are
// in the scene's own units (it is 200 by 130), drawn by the zoom camera.
using UnityEngine;

public static partial class Scenes
{
	// The story flags of the finished market round and of the taken jar: their hotspots stay gone.
	public const int MARKET_DONE = 40, JAR_TAKEN = 41;

	static partial void HiddenObjectHotspots(GameObject location, int level)
	{
		if (level != VILLAGE) return;
		GameObject market = Box("Market", location, 50, 0, 120, 100);
		HiddenObject ho = Market(location);
		HOTap(market).ho_trigger = ho;
		ho.hidden_objects[0].action.game_static = MARKET_DONE;
		Gone(location, market, MARKET_DONE);

		// The hint jar: a tap sends it flying to the HUD (LocketHintMoveAnim2), which collects it.
		GameObject jar = Box("Jar", location, 150, 0, 60, 80);
		GameObject fly = Art("JarFly", location, 150, 0, 60, 80, -20);
		Add<LocketHintMoveAnim2>(fly);
		fly.active = false;
		EventAction take = HOTap(jar).action;
		take.complete_action_list_disabled.Add(jar);
		take.complete_action_list_active.Add(fly);
		take.custom_event_script = fly;
		take.custom_event_function = "CollectJar";
		take.game_static = JAR_TAKEN;
		Gone(location, jar, JAR_TAKEN);
	}

	/// <summary>A hotspot with the actions that the engine's serializer gives a TapInteraction.</summary>
	static TapInteraction HOTap(GameObject go)
	{
		TapInteraction tap = Add<TapInteraction>(go);
		tap.action = new EventAction();
		tap.over_action = new EventAction();
		tap.out_action = new EventAction();
		return tap;
	}

	/// <summary>Takes the hotspot away once its story flag is set (at once on a later visit).</summary>
	static void Gone(GameObject location, GameObject hotspot, int flag)
	{
		EventChain chain = Chain(hotspot.name + "Gone", location);
		chain.condition.complete_condition_static_triggers.Add(flag);
		chain.action.complete_action_list_disabled.Add(hotspot);
	}

	static HiddenObject Market(GameObject location)
	{
		GameObject root = Obj("MarketStall", location);
		HiddenObject ho = Add<HiddenObject>(root);
		ho.items_file_name = "market";
		ho.has_frame = true;
		ho.skippable = true;
		ho.music.Add(AudioClip.Create("MarketMusic", 60));
		PackedSprite back = Sprite(Art("StallBackground", root, 0, 0, 200, 130, 5));
		back.width = back.height = 1;
		MonoHiddenObject round = new MonoHiddenObject();
		round.find_items = 5;
		round.action = new EventAction();
		ho.hidden_objects = new MonoHiddenObject[] { round };
		GroupObject apples = new GroupObject();
		for (int i = 1; i <= 3; i++) apples.ho_group.Add(HOItem("Apple_group_" + i, root, -80 + 20 * i, -40));
		round.imperative_objects.Add(apples);
		round.imperative_objects.Add(HOGroup(HOItem("Horseshoe", root, -70, 30)));
		round.random_objects.Add(HOGroup(HOItem("Lantern", root, 0, 40)));
		round.random_objects.Add(HOGroup(HOItem("Pail", root, 60, 20)));
		round.random_objects.Add(HOGroup(HOItem("Horn", root, 70, -30)));
		round.random_objects.Add(HOGroup(HOItem("Basket", root, 10, -20)));
		// Closed, as HiddenObject leaves it: Show turns on the children that are not kept hidden.
		foreach (Transform t in root.transform) t.gameObject.active = false;
		root.active = false;
		return ho;
	}

	static GameObject HOItem(string name, GameObject root, float x, float y)
	{
		return Art(name, root, x, y, 16, 16);
	}

	static GroupObject HOGroup(GameObject item)
	{
		GroupObject g = new GroupObject();
		g.ho_group.Add(item);
		return g;
	}

	// The frame round the scene: its pieces, the close button (ExitHO) and the help button.
	static GameObject Prefab_FrameHO()
	{
		GameObject frame = Obj("FrameHO");
		Add<FrameBounds>(frame);
		foreach (string piece in new[] { "Bottom", "BottomLeft", "BottomRight", "Left", "Right", "Top", "TopLeft", "TopRight", "HelpButton" })
		{
			PackedSprite s = Sprite(Art(piece, frame, 0, 0, 1, 1));
			s.width = s.height = 10;
		}
		GameObject close = Box("CloseButton", frame, 0, 0, 12, 12, -1);
		PackedSprite c = Sprite(close);
		c.width = c.height = 12;
		Add<ExitHO>(close);
		return frame;
	}

	// The camera of the list of names (layer HONames), along the bottom of the screen.
	static GameObject Prefab_HOListCamera()
	{
		GameObject go = Obj("HOListCamera");
		Camera cam = Camera(go, "HONames");
		cam.orthographicSize = 100;
		cam.depth = 3;
		go.transform.localPosition = new Vector3(0, 0, -600);
		return go;
	}

	// The list under the scene (layer HONames, drawn by the list camera): the count of found items.
	// The market's list is the stack list (HiddenObject.list_type 0), which has no arrows.
	static GameObject Prefab_Hud_ho()
	{
		GameObject hud = Obj("Hud_ho");
		hud.layer = LayerMask.NameToLayer("HONames");
		Add<HudHO>(hud);
		FoundItems found = Add<FoundItems>(Text("FoundItems", hud, "", 90, -75).gameObject);
		found.msg_found = new GameMessage(0, 9);
		found.msg_of = new GameMessage(0, 10);
		return hud;
	}

	// One name of the list, with the mark that strikes it out when it is found.
	static GameObject Prefab_HO_name()
	{
		TextMesh t = Text("HO_name", null, "", 0, 0, 0);
		HiddenObjectName n = Add<HiddenObjectName>(t.gameObject);
		n.marker = Art("Struck", t.gameObject, 0, 0, 40, 2, -1);
		Sprite(n.marker, "strike").animations[0].loopCycles = 0;
		return t.gameObject;
	}

	// The sparkle and sound where an item is found.
	static GameObject Prefab_HO_Found()
	{
		GameObject go = Obj("HO_Found");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ParticleSystem>();
		Add<ParticleDestroy>(go);
		Add<HOFound>(go).clip = AudioClip.Create("FoundItem", 1);
		return go;
	}

	// The banner shown when the whole list is found.
	static GameObject Prefab_HOCompleted()
	{
		GameObject go = Art("HOCompleted", null, 0, 0, 120, 40, -10);
		Sprite(go, "completed").animations[0].loopCycles = 0;
		return go;
	}

	// The glow that HintsManager puts over an item or hotspot.
	static GameObject Prefab_Hint()
	{
		GameObject go = Art("Hint", null, 0, 0, 30, 30);
		Sprite(go, "glow");
		return go;
	}
}
