/*
 * Checks the main menu and the pause menu: volume sliders and their kept values, credits, link
 * buttons, rating, and leaving a level. ToMenu installs fresh and creates a profile to reach the
 * menu. Tests that must set an ExternSupport static do so after NewInstall, whose restart resets
 * statics, and before the menu is reached.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void ToMenu()
	{
		Player.NewInstall();
		Player.Do("wait 4", "type Robin", "tap Done");
	}

	[Fact]
	public void DraggedVolumesPlayTheirSampleAndAreKeptAfterARestart()
	{
		ToMenu();
		// Dragging the music slider plays its sample at the new volume.
		Player.Do("tap Options", "drag MusicSlider 480,404");
		AudioSource sample = GameObject.Find("AudioManager").GetComponents<AudioSource>().First(s => s.clip.name == "MusicSample");
		Assert.True(sample.isPlaying);
		Assert.Equal(Options.music_volume, sample.volume);
		Player.Do("drag VoiceSlider 700,324", "tap CloseOptions");
		float music = Options.music_volume, voice = Options.voice_volume;
		// Music is dragged low and voice near the top. Both must survive a restart, and the
		// untouched effects volume stays at 0.7.
		Assert.True(music < 0.3f && voice > 0.9f);
		Player.Restart();
		Assert.Equal(music, Options.music_volume);
		Assert.Equal(voice, Options.voice_volume);
		Assert.Equal(0.7f, Options.sfx_volume);
	}

	[Fact]
	public void CreditsShowEveryLineOfTheirSectionScrollAndClose()
	{
		ToMenu();
		Player.Do("tap Credits");
		// Every credits text line must be on screen.
		foreach (TextLine line in GameTexts.GetFullTextList(GameTexts.GameTextType.GameTextType_Menu))
			Assert.True(Player.Shows(line.text), line.text);
		string shown = Host.Look();
		Player.Do("tap CloseCredits");
		Assert.False(Player.Shows("The art team"));
		Player.Do("tap Credits");
		// Reopening the credits gives the same screen as before they were closed.
		Assert.Equal(shown, Host.Look());
		// Left alone for 48 seconds, the credits close themselves and the main menu is back.
		Player.Do("wait 48");
		Assert.False(Player.Shows("CloseCredits"));
		Assert.True(Player.Shows("Play"));
	}

	[Fact]
	public void LinkButtonsCallThePlatformAndTheCrossPromotionLibrary()
	{
		Player.NewInstall();
		ExternSupport.newsletter_sent = false;
		Player.Do("wait 4", "type Robin", "tap Done");
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Each button writes one line to the console. The output is captured and split, with empty
		// lines dropped and each line trimmed.
		Console.SetOut(log);
		Player.Do("tap Support", "tap Terms", "tap Privacy", "tap Share", "tap Newsletter", "tap TellAFriend");
		Console.SetOut(console);
		Assert.Equal(new[] { "show web support", "show web terms", "show web privacy", "share", "show newsletter", "tell a friend" },
			log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
		// After the newsletter call, its button is gone.
		Assert.False(Player.Shows("Newsletter"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void RatingMarksTheGameRatedAndHidesTheRateButton()
	{
		Player.NewInstall();
		ExternSupport.game_rated = false;
		// Not now closes the dialog without marking the game as rated.
		Player.Do("wait 4", "type Robin", "tap Done", "tap Rate", "tap NotNow");
		Assert.False(Player.Shows("RateNow"));
		Assert.False(ExternSupport.game_rated);
		Player.Do("tap Rate", "tap RateNow");
		Assert.False(Player.Shows("RateNow") || Player.Shows("Rate"));
		Assert.True(ExternSupport.game_rated);
		// The menu under the dialog takes taps again.
		Assert.True(Host.Find("Play").collider.enabled);
	}

	[Fact]
	public void PauseMenuResumesAndQuitsToTheMainMenuOnYes()
	{
		ToMenu();
		Player.Do("tap Play", "wait 1", "tap MenuButton", "tap Resume");
		Assert.False(Player.Shows("Resume"));
		// No keeps the level and leaves the pause menu up, so QuitToMainMenu is tapped next
		// without MenuButton.
		Player.Do("tap MenuButton", "tap QuitToMainMenu", "tap DialogNo");
		Assert.Equal(Scenes.VILLAGE, Application.loadedLevel);
		Player.Do("tap QuitToMainMenu", "tap DialogYes", "wait 2");
		Assert.Equal(MainMenu.MAIN_MENU_SCENE_IDX, Application.loadedLevel);
		Assert.False(Player.Shows("Resume"));
		Assert.Equal(0, Engine.errors);
	}

	[Fact]
	public void AFingerSlidingOffPlayLeavesTheMenuAsItWas()
	{
		ToMenu();
		// Lifting the finger over Options rather than Play starts nothing: there is no travel and
		// no arrows appear.
		Player.Do("drag Play Options", "wait 1");
		Assert.Equal(MainMenu.MAIN_MENU_SCENE_IDX, Application.loadedLevel);
		Assert.False(Player.Shows("DirArrows(Clone)"));
		Assert.Equal(0, Engine.errors);
	}
}
