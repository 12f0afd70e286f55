// The host's talking parts: in the village a haystack that gives a hint, a bell that starts a voiced
// chain of two lines (after it the Pardoned pop-up), a stranger to talk to (completing the talk
// shows the NewMerryMan pop-up, closing it lays out a pardon to pick up) and a signpost of texts;
// and the prefabs of the hint, the speech bubble, the speaker's picture, the dialogue and the
// story pop-ups.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void TalkHotspots(GameObject location, int level)
	{
		if (level != VILLAGE) return;

		// A hint: the haystack's action shows a message at the pointer.
		TalkTap("Haystack", location, -450, -250).message = new GameMessage(1, 1);

		// The bell starts the voiced chain; when it has ended the Pardoned pop-up comes.
		MessageEvent speech = Add<MessageEvent>(Obj("Speech", location));
		speech.message_chains.Add(TalkLine("SheriffComing", 3, 9, -100, 40));
		speech.message_chains.Add(TalkLine("HideInForest", 3, 10, -100, 40));
		speech.gameObject.active = false;
		TalkTap("Bell", location, -400, 250).complete_action_list_active.Add(speech.gameObject);
		PardonedCreator pardoned = Add<PardonedCreator>(Obj("MillerPardoned", location));
		pardoned.title = new GameMessage(3, 11);
		pardoned.action = new EventAction();
		pardoned.gameObject.active = false;
		EventChain after = Add<EventChain>(Obj("AfterSpeech", location));
		after.condition = new EventCondition();
		after.condition.complete_condition_ended_messages.Add(speech);
		after.action = new EventAction();
		after.action.complete_action_list_active.Add(pardoned.gameObject);

		// The stranger: a tap opens the conversation; completing it brings a new merry man, and
		// closing his pop-up lays out a pardon.
		GameObject pardon = Box("Pardon", location, -250, -250, 60, 40);
		Add<GetPardon>(pardon).pardon_idx = 0;
		TalkAction(Add<TapInteraction>(pardon)).complete_action_list_disabled.Add(pardon);
		pardon.active = false;
		MerryManCreator man = Add<MerryManCreator>(Obj("NewMan", location));
		man.man_name = new GameMessage(3, 6, 30);
		man.idx = 1;
		man.action = new EventAction();
		man.action.complete_action_list_active.Add(pardon);
		man.gameObject.active = false;

		GameObject talk = Obj("StrangerTalk", location);
		talk.AddComponent<MeshRenderer>().enabled = false;
		ConversationCreator creator = Add<ConversationCreator>(talk);
		creator.character = new GameMessage(3, 0);
		creator.complete_action = new EventAction();
		creator.complete_action.complete_action_list_active.Add(man.gameObject);
		Conversation hello = new Conversation();
		hello.title = new GameMessage(3, 1);
		hello.sound = AudioClip.Create("HelloTraveller", 2);
		hello.options = new[] { TalkOption(2, 1, false), TalkOption(3, -1, false) };
		Conversation join = new Conversation();
		join.title = new GameMessage(3, 5);
		join.sound = AudioClip.Create("WillJoins", 2);
		join.options = new[] { TalkOption(4, -1, true), TalkOption(3, -1, false) };
		creator.conversations = new[] { hello, join };
		GameObject stranger = Box("Stranger", location, -250, -20, 80, 160);
		EventAction show = TalkAction(Add<TapInteraction>(stranger));
		show.custom_event_script = talk;
		show.custom_event_function = "Show";
		creator.complete_action.complete_action_list_disabled.Add(stranger);

		// The signpost: each kind of text object fills its TextMesh from the texts file.
		GameObject sign = Obj("Signpost", location, 250, -150, 1);
		Art("SignBoard", sign, 0, 0, 300, 120, 1);
		Add<TextMessage>(Text("SignName", sign, "", 0, 40).gameObject).msg = new GameMessage(6, 1);
		Add<TextObjectiveChild>(Text("SignShadow", sign, "", 1, 39, -0.5f).gameObject).go = sign.transform.Find("SignName").gameObject;
		GameObject hint = Obj("SignHint", sign, 0, 15);
		Text("Text", hint, "");
		Text("Shadow", hint, "", 1, -1, -0.5f);
		Add<AdvancedTextMessage>(hint).msg = new GameMessage(2, 0);
		Add<ConcatTexts>(Text("SignPlace", sign, "", 0, -10).gameObject).msgs = new[] { new GameMessage(6, 1), new GameMessage(3, 8) };
		ConcatElement reward = new ConcatElement();
		reward.msg = new GameMessage(3, 7);
		ConcatElement gold = new ConcatElement();
		gold.is_number = true;
		gold.no_to_text = 20;
		Add<ConcatTextsAndNumbers>(Text("SignReward", sign, "", 0, -35).gameObject).msgs = new[] { reward, gold };
	}

	/// <summary>A hotspot whose touch runs its TapInteraction's action (returned).</summary>
	static EventAction TalkTap(string name, GameObject location, float x, float y)
	{
		return TalkAction(Add<TapInteraction>(Box(name, location, x, y, 80, 80)));
	}

	/// <summary>The actions and condition that the engine's serializer gives a TapInteraction.</summary>
	static EventAction TalkAction(TapInteraction tap)
	{
		tap.action = new EventAction();
		tap.over_action = new EventAction();
		tap.out_action = new EventAction();
		tap.condition = new EventCondition();
		return tap.action;
	}

	static MessageChain TalkLine(string voice, int list, int msg, float x, float y)
	{
		MessageChain line = new MessageChain();
		line.sound = AudioClip.Create(voice, 3);
		line.msg = new GameMessage(list, msg);
		line.pos = new Vector3(x, y, 0);
		return line;
	}

	static ConversationOption TalkOption(int text, int conversation, bool complete)
	{
		ConversationOption o = new ConversationOption();
		o.button_text = new GameMessage(3, text);
		o.conversation = conversation;
		o.complete = complete;
		return o;
	}

	// The hint at the pointer: a tap on it takes it away.
	static GameObject Prefab_Message()
	{
		GameObject msg = Box("Message", null, 0, 0, 240, 40, -300);
		Add<Message>(msg).display_length = 30;
		Text("Text", msg, "");
		return msg;
	}

	// The speech bubble: three sizes of bubble (characters a line times lines), the text beside it.
	static GameObject Prefab_SpeechDialog()
	{
		GameObject root = Obj("SpeechDialog", null, 0, 0, -100);
		SpeechDialog dialog = Add<SpeechDialog>(root);
		dialog.dialog_sizes = new[] { 20, 25, 30 };
		dialog.line_count = new[] { 2, 3, 4 };
		GameObject bubble = Art("Bubble", root, 0, 0, 300, 120, 1);
		Sprite(bubble, "small", "medium", "large");
		Add<Message>(bubble);
		Text("Text", root, "");
		return root;
	}

	// The speaker's picture beside the bubble: it plays its short entrance before the line.
	static GameObject Prefab_AbilityPictures()
	{
		GameObject root = Obj("AbilityPictures", null, -400, 150, -100);
		AbilityPictures pictures = Add<AbilityPictures>(root);
		GameObject robin = Art("Robin", root, 0, 0, 120, 160);
		Sprite(robin, "enter").animations[0].frameCount = 6;
		robin.GetComponent<PackedSprite>().animations[0].loopCycles = 0;
		pictures.pictures = new[] { robin };
		root.SetActiveRecursively(false);
		return root;
	}

	// The conversation window: the speaker's name, the title line and three option buttons.
	static GameObject Prefab_Dialogue()
	{
		GameObject root = Obj("Dialogue", null, 0, -150, -250);
		Art("DialogueBackground", root, 0, 0, 700, 300, 5);
		Dialogue dialogue = Add<Dialogue>(root);
		dialogue.parent_name = Obj("SpeakerName", root, -250, 120);
		Text("Text", dialogue.parent_name, "");
		dialogue.title_text = Obj("DialogueTitle", root, 0, 70);
		Text("Text", dialogue.title_text, "");
		List<ConversationButton> buttons = new List<ConversationButton>();
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Box("Option" + (i + 1), root, 0, 10 - i * 50, 600, 40);
			Text("Text", b, "");
			buttons.Add(Add<ConversationButton>(b));
		}
		dialogue.buttons = buttons.ToArray();
		return root;
	}

	// A new merry man: the band so far, his name; a tap closes it.
	static GameObject Prefab_NewMerryMan()
	{
		GameObject root = Box("NewMerryMan", null, 0, 0, 500, 300, -150);
		Art("NewMerryManBackground", root, 0, 0, 500, 300, 5);
		NewMerryMan man = Add<NewMerryMan>(root);
		man.text_name = Text("ManName", root, "", 0, 110);
		man.chars = new GameObject[5];
		for (int i = 0; i < 5; i++) man.chars[i] = Art("Man" + (i + 1), root, -160 + i * 80, 0, 60, 120);
		return root;
	}

	// A pardoned villager: the title and the villager's picture; a tap closes it.
	static GameObject Prefab_Pardoned()
	{
		GameObject root = Box("Pardoned", null, 0, 0, 500, 300, -150);
		Art("PardonedBackground", root, 0, 0, 500, 300, 5);
		Pardoned p = Add<Pardoned>(root);
		p.text_title = Text("PardonedTitle", root, "", 0, 110);
		p.image = Sprite(Art("Villager", root, 0, -20, 120, 160), "miller", "smith", "baker", "weaver", "fisher");
		return p.gameObject;
	}

	// A found pardon: its title, the count and the pardon's picture; it goes by itself.
	static GameObject Prefab_FoundPardon()
	{
		GameObject root = Obj("FoundPardon", null, 0, 0, -150);
		Art("FoundPardonBackground", root, 0, 0, 400, 240, 5);
		FoundPardon found = Add<FoundPardon>(root);
		found.title_text = Obj("FoundPardonTitle", root, 0, 80);
		Text("Text", found.title_text, "");
		found.counter_text = Obj("FoundPardonCount", root, 0, -80);
		Text("Text", found.counter_text, "");
		found.pardons = new PackedSprite[5];
		for (int i = 0; i < 5; i++) found.pardons[i] = Sprite(Art("PardonScroll" + (i + 1), root, 0, 0, 100, 100), "shine");
		found.found_pardon = AudioClip.Create("FoundPardon", 1);
		return root;
	}
}
