// The host's HUD and inventory: the "HUD" prefab that HudManager.Init loads in every location (the
// inventory bar with its item slots, scroll arrows and page dots; gold, goals, journal, hint jar,
// pause and navigation buttons), its cameras, the item pop-ups and labels, the item use counts,
// and the village yard where items are received and used. Positions are screen pixels (the
// cameras' size is 384), the HUD's items are drawn at 4 times their 20-unit size.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The HUD items, the order of "# hud_items" (the id is the line): name and capacity.
	public const int KEY = 0, ROPE = 1, ORE = 2, COIN = 3, ARROW = 4, COUNTRY = 5, BREAD = 6, LETTER = 7;
	static readonly string[] hud_item_names = { "Key", "Rope", "Ore", "Coin", "Arrow", "Country", "Bread", "Letter" };
	static readonly int[] hud_item_capacity = { 1, 3, 5, 5, 5, 3, 1, 1 };
	// The yard's story flags: the hotspots taken, the door open, the bucket down, the fire lit and
	// the map's three countries placed (from MAP_PLACED on), so they stay so.
	public const int CHEST_TAKEN = 26, MINE_TAKEN = 27, ATLAS_TAKEN = 28, SACK_TAKEN = 29;
	public const int DOOR_OPEN = 30, BUCKET_DOWN = 31, FIRE_LIT = 32, MAP_PLACED = 33;

	static GameObject Prefab_HUD()
	{
		GameObject root = Obj("HUD", null, 0, 0, -50);
		Hud hud = Add<Hud>(root);
		hud.Max_Visible_Items = 6;
		hud.start_pos_items = new Vector3(-300, -340, 0);
		hud.items_pos_offset = 120;
		hud.dot_pos = new float[] { -40, 0, 40 };
		hud.glow_pos = new float[] { -40, 0, 40 };
		hud.display_type = Hud.DisplayItemType.DisplayType_Message;
		hud.sound_show_item = AudioClip.Create("ShowItem", 1);
		hud.sound_add_item = AudioClip.Create("AddItem", 1);

		// The bar: background, the items' parent, the scroll arrows and the page dots.
		GameObject bar = Obj("Inventory", root);
		hud._backInventory = bar;
		Art("InventoryBar", bar, 0, -340, 800, 90, 5);
		GameObject items = Obj("Items", bar);
		hud._InventoryParrent = items;
		for (int i = 0; i < hud_item_names.Length; i++)
		{
			// Not held: parked off the screen, as the HUD parks an item it takes away.
			GameObject item = Box(hud_item_names[i], items, 1000, 1000, 20, 20);
			item.transform.localScale = new Vector3(4, 4, 1);
			Add<Rigidbody>(item);
			PackedSprite s = Sprite(item, "Hover", "SingleStatic", "SingleHover");
			s.animations[1].loopCycles = 0;
			s.width = 20;
			s.height = 20;
			Add<InventoryItem>(item).capacity = hud_item_capacity[i];
		}
		hud.arrow_left = Box("ArrowLeft", bar, -440, -340, 60, 80);
		Add<HudItemsScroll>(hud.arrow_left);
		hud.arrow_right = Box("ArrowRight", bar, 440, -340, 60, 80);
		Add<HudItemsScroll>(hud.arrow_right);
		hud.dot_holder = Obj("PageDots", bar, 0, -375);
		hud.page_dot1 = Art("PageDot1", hud.dot_holder, -40, 0, 10, 10);
		hud.page_dot2 = Art("PageDot2", hud.dot_holder, 0, 0, 10, 10);
		hud.page_dot3 = Art("PageDot3", hud.dot_holder, 40, 0, 10, 10);
		hud.dot_glow = Art("DotGlow", hud.dot_holder, -40, 0, 14, 14, -1);

		// Gold and goals: hidden in hidden-object scenes and zoom windows.
		GameObject top = Obj("TopBar", root);
		hud.to_disable_ho = top;
		Add<Gold>(Text("Gold", top, "", -440, 340).gameObject);
		GameObject goals = Box("Goals", top, -300, 340, 120, 40);
		Label(goals, "Goals");
		Add<ObjectivesButton>(goals);
		Objectives objectives = Add<Objectives>(goals);
		objectives.arrow_right = Art("GoalsClosed", goals, 70, 0, 10, 10);
		objectives.arrow_down = Art("GoalsOpen", goals, 70, 0, 10, 10);
		objectives.text_objective = Text("Goal", goals, "", 0, -40);
		hud.new_objective = Sprite(Art("NewGoal", goals, 0, 0, 120, 40), "new");
		hud.new_objective.animations[0].loopCycles = 0;

		// The pause button (under "Menu"), the journal and the hint jar.
		GameObject menu = Obj("Menu", root);
		hud.menu_button = Box("MenuButton", menu, 450, 340, 80, 40);
		Label(hud.menu_button, "Menu");
		Add<ShowPauseMenu>(hud.menu_button);
		GameObject journal = Box("Journal", root, 350, 340, 80, 40);
		Label(journal, "Journal");
		Add<JournalButton>(journal);
		hud.new_journal_entry = Sprite(Art("NewEntry", journal, 0, 0, 80, 40), "new");
		hud.new_journal_entry.animations[0].loopCycles = 0;
		GameObject jar = Box("JarHint", root, 470, -250, 60, 80);
		hud.hint_button = jar;
		JarHint hint = Add<JarHint>(jar);
		hint.number_anim = Sprite(Art("HintCount", jar, 0, 0, 20, 20), "1", "2", "3", "4", "5");
		hint.pop_anim = Sprite(Art("HintPop", jar, 0, 0, 60, 80), "pop");
		hint.pop_anim.animations[0].loopCycles = 0;
		hint.flash_anim = Sprite(Art("HintFlash", jar, 0, 0, 60, 80), "flash");
		hint.flash_anim.animations[0].loopCycles = 0;
		hint.sound_pop = AudioClip.Create("HintPop", 1);
		hint.sound_new_hint = AudioClip.Create("NewHint", 1);
		hint.sound_show_hint = AudioClip.Create("ShowHint", 1);

		// The way arrows of the location's exits.
		GameObject nav = Box("Nav", root, 250, 340, 80, 40);
		Label(nav, "Ways");
		NavButton nav_button = Add<NavButton>(nav);
		nav_button.pushed = Art("NavPushed", nav, 0, 0, 80, 40);
		nav_button.pushed.renderer.enabled = false;
		return root;
	}

	// The camera of the HUD layer, and the one above zoom windows (item labels, pop-ups, the held item).
	static GameObject Prefab_MainTop()
	{
		GameObject go = Obj("MainTop");
		Camera(go, "MainTop").depth = 2;
		return go;
	}

	static GameObject Prefab_TopCamera()
	{
		GameObject go = Obj("TopCamera");
		Camera(go, "ZoomTop", "Cursors").depth = 5;
		return go;
	}

	// An item's name over it in the bar: a shadow and the text.
	static GameObject Prefab_ItemNameShadow()
	{
		GameObject go = Obj("ItemName");
		Text("Shadow", go, "", 1, -1, 1);
		Text("Name", go, "", 0, 0, 0);
		return go;
	}

	// The name under an item that flies into the bar.
	static GameObject Prefab_ItemNamePresent()
	{
		GameObject go = Obj("ItemNamePresent");
		Text("Name", go, "", 0, -30, -1);
		return go;
	}

	// The flash where an item lands in the bar.
	static GameObject Prefab_AddHudObject()
	{
		GameObject go = Obj("AddHudObject");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ParticleSystem>();
		Add<ParticleDestroy>(go);
		return go;
	}

	// The "new item" pop-up: its texts and the panel that a touch closes.
	static GameObject Prefab_PresentNewItem()
	{
		GameObject go = Obj("PresentNewItem", null, 0, 0, -300);
		GameObject panel = Box("NewItemPanel", go, 0, 0, 500, 300, 2);
		Add<PresentItem>(panel);
		Text("newitemfound", go, "", 0, 100);
		Text("itemname", go, "", 0, -100);
		return go;
	}

	// How many times each item can be used before it leaves the bar (a child per item id).
	static GameObject Prefab_ItemUsage()
	{
		GameObject go = Obj("ItemUsage");
		for (int i = 0; i < hud_item_names.Length; i++)
			Add<ItemUsage>(Obj("Uses" + hud_item_names[i], go)).count = i == ROPE ? 2 : 0;
		return go;
	}

	// The village yard: where items are received and used.
	static partial void HudHotspots(GameObject location, int level)
	{
		if (level != VILLAGE) return;
		GameObject yard = Obj("Yard", location, 0, 0, -5);
		Give(yard, "Chest", -300, 280, CHEST_TAKEN, KEY, ROPE, ROPE);
		Give(yard, "Mine", -150, 280, MINE_TAKEN, ORE, ORE);
		Give(yard, "Atlas", 0, 280, ATLAS_TAKEN, COUNTRY, COUNTRY, COUNTRY);
		Give(yard, "Sack", 150, 280, SACK_TAKEN, COIN, ARROW, BREAD, LETTER);

		// The door opens with the key; the well takes the rope twice.
		GameObject door = Box("Door", yard, -300, 150, 100, 140);
		GameObject open = Art("OpenDoor", yard, -300, 150, 100, 140);
		open.active = false;
		EventAction opens = new EventAction();
		opens.complete_action_list_disabled.Add(door);
		opens.complete_action_list_active.Add(open);
		Use(door, KEY, opens, false);
		Stays(yard, "Door", opens, DOOR_OPEN);
		GameObject well = Box("Pulley", yard, -150, 150, 100, 140);
		GameObject bucket = Art("Bucket", yard, -150, 150, 40, 40);
		bucket.active = false;
		EventAction lowers = new EventAction();
		lowers.complete_action_list_active.Add(bucket);
		Use(well, ROPE, lowers, false);
		Stays(yard, "Bucket", lowers, BUCKET_DOWN);

		// The furnace counts the ore (PutOre); the map takes one country a piece (AddCountries).
		GameObject furnace = Box("Furnace", yard, 0, 150, 100, 140);
		GameObject fire = Art("FurnaceFire", yard, 0, 150, 60, 60);
		fire.active = false;
		PutOre ore = Add<PutOre>(furnace);
		ore.correct_quantity = new EventAction();
		ore.correct_quantity.complete_action_list_active.Add(fire);
		Stays(yard, "FurnaceFire", ore.correct_quantity, FIRE_LIT);
		ore.wrong_quantity = new EventAction();
		EventAction check = new EventAction();
		check.custom_event_script = furnace;
		check.custom_event_function = "CheckOre";
		Use(furnace, ORE, check, true);
		GameObject map = Box("Map", yard, 150, 150, 140, 140);
		AddCountries countries = Add<AddCountries>(map);
		countries.items_actions = new EventAction[3];
		countries.action_placed = new bool[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject placed = Art("Country" + (i + 1), map, -40 + 40 * i, 0, 30, 30, -1);
			placed.active = false;
			countries.items_actions[i] = new EventAction();
			countries.items_actions[i].complete_action_list_active.Add(placed);
			Stays(yard, placed.name, countries.items_actions[i], MAP_PLACED + i);
		}
		ItemInteraction takes = Use(map, COUNTRY, new EventAction(), true);
		takes.multiple_items = true;
		takes.items_listener = countries;
	}

	// A hotspot that gives items and then goes for good (its flag keeps it gone).
	static void Give(GameObject parent, string name, float x, float y, int flag, params int[] ids)
	{
		GameObject go = Box(name, parent, x, y, 100, 80);
		TapInteraction tap = Add<TapInteraction>(go);
		tap.action = new EventAction();
		tap.action.obtained_items = new List<int>(ids);
		tap.action.complete_action_list_disabled.Add(go);
		Stays(parent, name, tap.action, flag);
		tap.over_action = new EventAction();
		tap.out_action = new EventAction();
	}

	// A target that an item is used on.
	static ItemInteraction Use(GameObject target, int item, EventAction action, bool dummy_usage)
	{
		ItemInteraction ii = Add<ItemInteraction>(target);
		MonoItemInteraction use = new MonoItemInteraction();
		use.item = item;
		use.action = action;
		use.dummy_usage = dummy_usage;
		ii.items = new MonoItemInteraction[] { use };
		return ii;
	}
}
