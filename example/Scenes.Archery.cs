// The host's archery: the ways into the competitions in the village, scene 26 (the archery field
// with its targets) and the prefabs that ArcheryPlay and Archery load: the scoreboard ("Archery"),
// the aiming layer and gold ("ArcheryHud") and the arrow. One world unit is one screen pixel.
using UnityEngine;

public static partial class Scenes
{
	public const int ARCHERY = 26;

	// One way into each competition: Contest1..Contest6 (0..5) and Practice (6, it costs 20 gold).
	static partial void ArcheryHotspots(GameObject location, int level)
	{
		if (level != VILLAGE) return;
		for (int i = 0; i < 7; i++)
		{
			EnterArchery enter = Add<EnterArchery>(Box(i < 6 ? "Contest" + (i + 1) : "Practice", location, -180 + i * 55, -250, 40, 40));
			enter.idx = i;
			enter.action = new EventAction();
		}
	}

	// Scene 26: the field. ArcheryPlay loads the prefabs; the targets wait hidden until a stage
	// shows them. A target's bullseye is in front of its ring, so the bullseye wins where both hold
	// the crosshair.
	static void Scene_26()
	{
		Camera(Obj("Main Camera"), "Default");
		GameObject field = Obj("ArcheryField");
		Art("Field", field, 0, 0, 1024, 768, 100);
		ArcheryPlay play = Add<ArcheryPlay>(field);
		play.prepare_archery = Call(field, "StartArchery");
		play.start_voice = Add<AudioSource>(Obj("StartVoice", field));
		play.start_voice.clip = AudioClip.Create("ArcheryStart", 2);
		TargetHit still = Target(field, "StillTarget", -150, 150, false, false, play);
		TargetHit blink = Target(field, "BlinkTarget", 150, 150, true, false, play);
		TargetHit moving = Target(field, "MovingTarget", -300, 0, false, true, play);
		moving.move_to = new[] { new Vector3(300, 0, 0) };
		// The first target of the first contest takes down the aiming hint when the finger passes it.
		TextMesh hint = Text("AimHint", field, "Hold below a target to aim, let go to shoot", 0, -250);
		FirstTarget first = Add<FirstTarget>(still.hit.gameObject);
		first.first_hover_action = new EventAction();
		first.first_hover_action.complete_action_list_disabled.Add(hint.gameObject);
		first.first_click_action = new EventAction();
		TargetHit[][] stages = {
			new[] { still, still, still, still, still, still, still, still, still, still },
			new[] { still, blink }, new[] { blink }, new[] { moving }, new[] { blink, moving },
			new[] { still, blink, moving }, new[] { still, blink, moving } };
		for (int i = 0; i < stages.Length; i++)
		{
			play.stages[i] = new TargetStage();
			play.stages[i].randomize = i > 0;
			play.stages[i].hits = stages[i];
		}
	}

	static TargetHit Target(GameObject field, string name, float x, float y, bool toggled, bool movement, ArcheryPlay play)
	{
		GameObject go = Obj(name, field, x, y, 50);
		go.AddComponent<MeshRenderer>();
		TargetHit target = Add<TargetHit>(go);
		target.toggled = toggled;
		target.movement = movement;
		target.hit = Add<AbilityInteraction>(Box("Ring", go, 0, 0, 160, 160));
		target.hit.action = Call(play.gameObject, "TargetHit");
		target.bullseye = Add<AbilityInteraction>(Box("Bullseye", go, 0, 0, 40, 40, -1));
		target.bullseye.action = Call(play.gameObject, "BullseyeHit");
		go.SetActiveRecursively(false);
		return target;
	}

	/// <summary>An action that sends a message to an object.</summary>
	static EventAction Call(GameObject target, string method)
	{
		EventAction a = new EventAction();
		a.custom_event_script = target;
		a.custom_event_function = method;
		return a;
	}

	// The scoreboard: the contest, the arrows shot, a mark for each bullseye or hit, the rivals,
	// the leave and restart buttons, the text that flashes after a shot, and the results sign with
	// its cup. When the start voice has played, it asks ArcheryPlay to start the round.
	static GameObject Prefab_Archery()
	{
		GameObject board = Obj("Archery", null, 0, 0, -10);
		ArcheryCompetition c = Add<ArcheryCompetition>(board);
		EventChain start = Add<EventChain>(board);
		start.condition = new EventCondition();
		start.condition.timer = 2;
		start.action = Call(board, "PrepareArchery");
		c.titles = new[] { Text("Title", board, "", 0, 350) };
		c.descriptions = new[] { Text("Description", board, "", 0, 320) };
		c.arrows = Text("Arrows", board, "", 400, 350);
		c.name2 = Text("Rival2", board, "", 300, 300);
		c.target2 = Text("Rival2Score", board, "", 450, 300);
		c.name3 = Text("Rival3", board, "", 300, 270);
		c.target3 = Text("Rival3Score", board, "", 450, 270);
		c.bullseyes = new GameObject[10];
		c.misses = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			c.bullseyes[i] = Art("BullseyeMark" + (i + 1), board, -450 + i * 30, 350, 20, 20);
			c.misses[i] = Art("HitMark" + (i + 1), board, -450 + i * 30, 350, 20, 20);
		}
		c.flag_down = Art("FlagDown", board, -480, 250, 30, 60);
		c.flag_down_move = Art("FlagDownMove", board, -480, 250, 30, 60);
		c.leave_archery = Box("ExitArchery", board, 430, -330, 140, 50);
		Label(c.leave_archery, "Leave");
		Add<ExitArchery>(c.leave_archery);
		c.restart_archery = Box("RestartArchery", board, 270, -330, 140, 50);
		Label(c.restart_archery, "Restart");
		Add<RestartArchery>(c.restart_archery);
		c.screen_text = Text("ScreenText", board, "", 0, -150);
		Add<DisplayAndDisable>(c.screen_text.gameObject).time = 1.5f;
		c.screen_text.gameObject.active = false;
		GameObject sign = Obj("Sign", board, 0, 0, -5);
		Art("SignBoard", sign, 0, 0, 500, 300, 1);
		c.result01 = Text("Result1", sign, "", -100, 80);
		c.result02 = Text("Result2", sign, "", -100, 40);
		c.result03 = Text("Result3", sign, "", -100, 0);
		c.prize01 = Text("Prize1", sign, "", 120, 80);
		c.prize02 = Text("Prize2", sign, "", 120, 40);
		c.prize03 = Text("Prize3", sign, "", 120, 0);
		Add<ArcheryWin>(Art("Cup", sign, 0, -80, 60, 60));
		sign.SetActiveRecursively(false);
		c.sign = sign;
		return board;
	}

	// The aiming layer (ArcheryMode, hidden until a bow is selected: the crosshair and the button
	// that leaves aiming) and the player's gold.
	static GameObject Prefab_ArcheryHud()
	{
		GameObject hud = Obj("ArcheryHud", null, 0, 0, -20);
		Add<Gold>(Text("Gold", hud, "", -450, -340).gameObject);
		GameObject mode = Obj("ArcheryMode", hud);
		Add<ArcheryMode>(mode);
		GameObject crosshair = Box("Crosshair", mode, 0, 0, 20, 20, -5);
		Add<ArcheryTarget>(crosshair);
		Sprite(crosshair, "aim");
		GameObject leave = Box("LeaveArchery", mode, -430, -270, 140, 50);
		Label(leave, "Stop aiming");
		Add<LeaveArchery>(leave);
		return hud;
	}

	// The arrow starts low in the middle of the field; its sprite flies sideways (0) or straight (1).
	static GameObject Prefab_Arrow()
	{
		GameObject arrow = Obj("Arrow", null, 0, -380, 0);
		arrow.AddComponent<MeshRenderer>();
		Add<Arrow>(arrow).shoot_sound = AudioClip.Create("ArrowShot", 1);
		Sprite(arrow, "side", "straight");
		return arrow;
	}
}
