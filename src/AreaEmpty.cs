/*
 * Starts the game's subsystems in Awake, then plays the intro once per run by queuing intro_movie
 * into AreaDummy.movies and loading the main menu scene. Subclasses hook in through Init, which is
 * called after the subsystems start and before PlayIntro.
 */
using UnityEngine;

public class AreaEmpty : MonoBehaviour
{
	protected static AreaEmpty	s_instance = null;
	/// <summary>
	/// Static, so the intro plays only on the first Awake of any AreaEmpty in the process.
	/// </summary>
	static bool play_intro = false;
	protected static bool		s_xpromoLaunched	= false;
	
	public int intro_movie = -1;

	protected virtual void Init()
	{
		Debug.Log( "AreaEmpty::Init() Start");
	}

	void Awake()
	{
		Debug.LogWarning("AreaEmpty:: Awake.................................................." + gameObject.name);
		s_instance = this;

		Profiles.Init();
		Options.Init();
		Communication.Init();
		AudioManager.Init();
		InputHandler.Init();
		GameTexts.Init();
		MoviePlayer.Init();
		GeneralMessage.Init();

		GameStaticsSaver.Init();
		HOSaver.Init();
		HudSaver.Init();
		HintsManagerSaver.Init();
		ItemUsageSaver.Init();

		Init();
		PlayIntro();
		Savers.Init();
	}

	public static void PlayIntro()
	{
		Debug.LogWarning("PlayIntro");
		if (!play_intro)
		{
			play_intro = true;

			s_instance.StartMovies();
		}
	}

	void StartMovies()
	{
		// A negative intro_movie leaves AreaDummy.movies as it was.
		if (intro_movie >= 0)
		{
			AreaDummy.movies = new int[1];
			AreaDummy.movies[0] = intro_movie;
			Debug.LogWarning("Sunt in start movies");
		}

		AreaDummy.Load(MainMenu.MAIN_MENU_SCENE_IDX, false);
	}
}
