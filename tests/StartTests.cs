/*
 * Checks a new launch. Scene 0 plays the first movie with a non-empty subtitle, and four seconds
 * later the main menu scene is loaded with its menu, the subtitle gone and no engine errors.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LaunchPlaysTheIntroWithItsSubtitleThenShowsTheMainMenu()
	{
		Player.NewInstall();
		Assert.Equal(0, Application.loadedLevel);
		TextMesh subtitle = Host.Find("MovieSubtitle").GetComponent<TextMesh>();
		Assert.Equal(MoviePlayer.movies[0].subtitle_text, subtitle.text);
		Assert.False(string.IsNullOrEmpty(subtitle.text));

		Player.Do("wait 4");
		Assert.Equal(MainMenu.MAIN_MENU_SCENE_IDX, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Menu(Clone)"));
		Assert.False(Player.Shows("MovieSubtitle"));
		Assert.Equal(0, Engine.errors);
	}
}
