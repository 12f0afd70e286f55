using UnityEngine;

/// <summary>
/// Root of a game location. Awake starts the shared systems and the location's own ones (HUD,
/// messages, speech, pause menu, effects), then the subclass Init; Update runs the message queue
/// and the subclass AreaUpdate each frame. The location's music plays from Awake and stops when the
/// location is unloaded.
/// </summary>
public class Area : MonoBehaviour
{
	/// <summary>
	/// World size seen by the main camera; zoom windows size their view as a part of it.
	/// </summary>
	public static float max_width = 200f;
	public static float max_height = 150f;
	/// <summary>
	/// Scale of the message and speech prefabs. They are made for 1024x768 (IOUtils loads that
	/// set), so it stays 1 here.
	/// </summary>
	public static float resolution_coeff = 1f;
	/// <summary>
	/// The music of the open hidden-object scene, stopped when it closes.
	/// </summary>
	public static AudioClip minigame_clip = null;

	static Area area = null;

	public AudioClip music;

	protected virtual void Init()
	{
	}

	protected virtual void AreaUpdate()
	{
	}

	void Awake()
	{
		Debug.Log("Area::Awake " + gameObject.name + " level " + Application.loadedLevel);
		area = this;

		// Shared systems, in the main menu's order; each starts only once.
		Profiles.Init();
		Options.Init();
		Communication.Init();
		AudioManager.Init();
		InputHandler.Init();
		GameTexts.Init();
		MoviePlayer.Init();
		GeneralMessage.Init();
		Cursors.Init();
		DialogBox.Init();

		// The location's systems: saved progress first, then the HUD and the popups that use it.
		GameStatics.Init();
		HiddenObject.Init();
		ItemUsage.Init();
		HudManager.Init();
		MessageManager.Init();
		SpeechManager.Init();
		MessageChainHandler.Clear();
		PauseMenu.Init();
		AnimInteract.Init();
		HOFound.Init();

		Camera cam = Camera.main;
		if (cam != null)
		{
			max_height = cam.orthographicSize * 2;
			max_width = max_height * cam.aspect;
		}

		Init();

		// A later visit of this location plays no intro movies (ExitScene).
		SaveGameManager.SaveGame(Profiles.GetCurrentProfileName(), Application.loadedLevel - 1);
		Loading.game_active = true;

		PlayMusic();
	}

	void Update()
	{
		MessageManager.Update();
		AreaUpdate();
	}

	void OnDestroy()
	{
		if (area != this)
			return;

		AudioManager.StopClip(minigame_clip);
		StopMusic();
		area = null;
	}

	public static void PlayMusic()
	{
		if (area == null)
			return;
		AudioManager.PlayClip(area.music, GameSound.SoundType.SoundType_Music, true);
	}

	public static void StopMusic()
	{
		if (area == null)
			return;
		AudioManager.StopClip(area.music);
	}
}
