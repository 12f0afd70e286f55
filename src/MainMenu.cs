/*
 * On Awake, initializes the game's static managers in a fixed order, then calls the overridable
 * Init hook so subclasses run after them. Each frame, a raised show_credits flag is consumed once
 * and opens the assigned credits, if any.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{

	public Credits credits;
	public static bool show_credits = false;
	public static bool show_gamecenter = false;

	public const int MAIN_MENU_SCENE_IDX = 2;

	protected virtual void Init()
	{
	}

	void Awake()
	{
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

		Init();
	}

	void Update()
	{
		if( show_credits )
		{
			show_credits = false;
			if( credits != null )
			{
				credits.ShowCredits();
			}
			return;
		}
	}

	void OnDestroy()
	{
	}
}
