// The host's main menu: scene 2 and the prefabs of the menu, the profile screen, the options, the pause menu and
// the pop-ups. Plain object trees with the objects and fields that the scripts look up; art is a
// blank placeholder, and a button's label is a placeholder text.
using UnityEngine;

public static partial class Scenes
{
	static partial void StoreMenuButtons(GameObject menu);

	// Scene 2: the main menu. MainMenuSpecific instantiates the "Menu" prefab.
	static void Scene_2()
	{
		Camera(Obj("Main Camera"), "Default", "MainTop", "Cursors");
		Add<MainMenuSpecific>(Obj("MainMenu"));
	}

	static GameObject Prefab_Menu()
	{
		GameObject menu = Obj("Menu");
		Art("Background", menu, 0, 0, 1024, 768, 10);
		// Play: the way into the first location (its action's change_scene).
		GameObject play = Box("Play", menu, 0, 0, 200, 60);
		Label(play, "Play");
		StoryAction(Add<TapInteraction>(play)).change_scene = VILLAGE;
		GameObject profiles = Box("Profiles", menu, -300, 250, 200, 60);
		Label(profiles, "Profiles");
		GameObject list = Obj("ProfileList", profiles, 300, -250, -50);
		Art("ListBackground", list, 0, 0, 500, 400, 5);
		Add<ProfileShower>(list);
		Label(Box("CreateProfile", list, -120, -150, 160, 40), "New profile");
		Add<CreateProfile>(list.transform.Find("CreateProfile").gameObject);
		Label(Box("HideProfiles", list, 120, -150, 160, 40), "Close");
		Add<HideProfiles>(list.transform.Find("HideProfiles").gameObject);
		list.SetActiveRecursively(false);
		Add<Profiles>(profiles).profile_shower = list.GetComponent<ProfileShower>();
		Label(Box("Options", menu, -350, 100, 200, 50), "Options");
		Add<ShowOptions>(menu.transform.Find("Options").gameObject);
		Label(Box("Credits", menu, -350, 30, 200, 50), "Credits");
		Add<ShowCredits>(menu.transform.Find("Credits").gameObject).credits = CreditsPanel(menu);
		RateScreen rate = RatePanel(menu);
		// The links: each button's script calls the platform (ExternSupport) or the cross-promotion library.
		System.Type[] links = { typeof(RateShow), typeof(SupportBtn), typeof(TermsBtn), typeof(PrivacyBtn), typeof(ShareBtn), typeof(NewsletterBtn), typeof(AchievementsBtn), typeof(TellAFriendBtn) };
		string[] names = { "Rate", "Support", "Terms", "Privacy", "Share", "Newsletter", "Achievements", "TellAFriend" };
		for (int i = 0; i < links.Length; i++)
		{
			GameObject link = Box(names[i], menu, -450 + i % 4 * 120, i < 4 ? -250 : -320, 110, 50);
			Label(link, names[i]);
			link.AddComponent(links[i]);
		}
		menu.transform.Find("Rate").GetComponent<RateShow>().rate = rate;
		StoreMenuButtons(menu);
		return menu;
	}

	// The credits: the line templates, the scrolling texts and the close button; shown by ShowCredits.
	static Credits CreditsPanel(GameObject menu)
	{
		GameObject screen = Obj("CreditsScreen", menu, 0, 0, -100);
		Art("CreditsBackground", screen, 0, 0, 1024, 768, 5);
		Credits credits = Add<Credits>(screen);
		credits.title = Text("Title", screen, "", 0, -1000).gameObject;
		credits.line = Text("Line", screen, "", 0, -1000).gameObject;
		credits.texts = Obj("Texts", screen);
		Label(Box("CloseCredits", screen, 400, 330, 160, 40, -2), "Close");
		Add<CreditsHide>(screen.transform.Find("CloseCredits").gameObject);
		screen.SetActiveRecursively(false);
		return credits;
	}

	// The rate screen: rate now (RateBtn) or not now (RateHide), each a direct child of it.
	static RateScreen RatePanel(GameObject menu)
	{
		GameObject screen = Obj("RateScreen", menu, 0, 0, -100);
		Art("RateBackground", screen, 0, 0, 500, 300, 5);
		RateScreen rate = Add<RateScreen>(screen);
		Label(Box("RateNow", screen, -100, -80, 160, 40), "Rate now");
		Add<RateBtn>(screen.transform.Find("RateNow").gameObject);
		Label(Box("NotNow", screen, 100, -80, 160, 40), "Not now");
		Add<RateHide>(screen.transform.Find("NotNow").gameObject);
		screen.SetActiveRecursively(false);
		return rate;
	}

	// The options screen: a slider for each kind of sound (the knob's x is the volume) and its close button.
	static GameObject Prefab_Options()
	{
		GameObject screen = Obj("OptionsScreen", null, 0, 0, -150);
		screen.layer = LayerMask.NameToLayer("MainTop");
		Art("OptionsBackground", screen, 0, 0, 600, 400, 5);
		Options options = Add<Options>(screen);
		options.sfx = Slider(screen, "Sound", 100, GameSound.SoundType.SoundType_FX);
		options.music = Slider(screen, "Music", 20, GameSound.SoundType.SoundType_Music);
		options.voice = Slider(screen, "Voice", -60, GameSound.SoundType.SoundType_Dialog);
		Label(Box("CloseOptions", screen, 0, -150, 160, 40), "Close");
		Add<HideOptions>(screen.transform.Find("CloseOptions").gameObject);
		screen.SetActiveRecursively(false);
		return screen;
	}

	static SlideBar Slider(GameObject screen, string name, float y, GameSound.SoundType type)
	{
		Text(name + "Label", screen, name, -220, y);
		SlideBar bar = Add<SlideBar>(Box(name + "Slider", screen, 50, y, 300, 30));
		bar.bar_slide = Art("Knob", bar.gameObject, 0, 0, 4, 30).transform;
		bar.clip = AudioClip.Create(name + "Sample", 1);
		bar.sound_type = type;
		return bar;
	}

	// The pause menu, kept across scenes and shown by the HUD's menu button: resume, options, quit to the main menu.
	static GameObject Prefab_PauseMenu()
	{
		GameObject pause = Obj("PauseMenu", null, 0, 0, -100);
		pause.layer = LayerMask.NameToLayer("MainTop");
		Art("PauseBackground", pause, 0, 0, 400, 400, 5);
		PauseMenu menu = Add<PauseMenu>(pause);
		menu.confirmation = new GameMessage(0, 8);
		Label(Box("Resume", pause, 0, 100, 200, 50), "Resume");
		Add<Resume>(pause.transform.Find("Resume").gameObject);
		GameObject options = Prefab_Options();
		options.transform.SetParent(pause.transform, false);
		menu.options = options;
		Label(Box("PauseOptions", pause, 0, 20, 200, 50), "Options");
		Add<ShowOptions>(pause.transform.Find("PauseOptions").gameObject).options = options.GetComponent<Options>();
		Label(Box("QuitToMainMenu", pause, 0, -60, 200, 50), "Main menu");
		Add<QuitToMainMenu>(pause.transform.Find("QuitToMainMenu").gameObject);
		pause.SetActiveRecursively(false);
		return pause;
	}

	// A row of the profile list: the name (touch it to select the profile) and its delete button.
	static GameObject Prefab_ProfileShower()
	{
		GameObject row = Obj("ProfileShower");
		GameObject name = Box("Name", row, 0, 0, 300, 18);
		Add<TextMesh>(name);
		Add<ProfileName>(name);
		Sprite(name, "selected");
		Add<ProfileSelection>(name);
		Label(Box("Delete", name, 200, 0, 60, 18), "Delete");
		Add<DeleteProfile>(name.transform.Find("Delete").gameObject).confirmation = new GameMessage(0, 4);
		return row;
	}

	// The name pop-up: the typed name, the game mode and the done button; it waits inactive until shown.
	static GameObject Prefab_EnterName()
	{
		GameObject popup = Obj("EnterName", null, 0, 0, -100);
		Art("PopupBackground", popup, 0, 0, 500, 300, 5);
		TextMesh name = Text("PlayerName", popup, "", 0, 80);
		name.gameObject.AddComponent<BoxCollider>().size = new Vector3(300, 30, 1);
		ProfileHighlight highlight = Add<ProfileHighlight>(name.gameObject);
		highlight.player_name = name;
		highlight.mesh_highlight = Art("Highlight", name.gameObject, 0, 0, 1, 1);
		RadioGroup mode = Add<RadioGroup>(Obj("GameMode", popup, 0, 0));
		foreach (string label in new[] { "Casual", "Expert" })
		{
			GameObject item = Box(label, mode.gameObject, label == "Casual" ? -100 : 100, 0, 160, 40);
			Label(item, label);
			mode.radio_items.Add(Add<RadioItem>(item));
		}
		GameObject done = Box("Done", popup, 0, -100, 160, 40);
		Label(done, "Done");
		DoneEnterProfile d = Add<DoneEnterProfile>(done);
		d.no_profile = new GameMessage(0, 6);
		d.duplicate_profile = new GameMessage(0, 7);
		EnterProfileName enter = Add<EnterProfileName>(popup);
		enter.text_name = name;
		enter.game_mode = mode;
		popup.SetActiveRecursively(false);
		return popup;
	}

	// The yes/no dialog, kept across scenes.
	static GameObject Prefab_DialogBox()
	{
		GameObject box = Obj("DialogBox", null, 0, 0, -200);
		box.layer = LayerMask.NameToLayer("MainTop");
		Art("DialogBackground", box, 0, 0, 400, 200, 5);
		TextMesh text = Text("DialogText", box, "", 0, 40);
		Add<DialogBox>(box).text_mesh = text;
		Label(Box("DialogYes", box, -80, -50, 120, 40), "Yes");
		Add<DialogButton>(box.transform.Find("DialogYes").gameObject).yes = true;
		Label(Box("DialogNo", box, 80, -50, 120, 40), "No");
		Add<DialogButton>(box.transform.Find("DialogNo").gameObject);
		return box;
	}

	// The message pop-up (GeneralMessage): its text, closed by a touch.
	static GameObject Prefab_Popup()
	{
		GameObject popup = Box("Popup", null, 0, 0, 400, 200, -150);
		popup.layer = LayerMask.NameToLayer("MainTop");
		Add<GeneralMessage>(popup).text_mesh = Text("PopupText", popup, "");
		return popup;
	}

	/// <summary>A placeholder label on a button.</summary>
	static TextMesh Label(GameObject button, string text) { return Text("Label", button, text); }

	/// <summary>A sprite with one looping animation, as the sprite plug-in draws it.</summary>
	static PackedSprite Sprite(GameObject go, params string[] anims)
	{
		PackedSprite s = Add<PackedSprite>(go);
		s.animations = new UVAnimation[anims.Length];
		for (int i = 0; i < anims.Length; i++)
		{
			s.animations[i] = new UVAnimation();
			s.animations[i].name = anims[i];
			s.animations[i].loopCycles = -1;
		}
		return s;
	}
}
