/*
 * Pause menu kept as one static instance that lasts across scene loads. Init creates it from the
 * "PauseMenu" resource, inactive. Show and Hide turn the HUD and stack colliders off and on. Quit
 * asks for confirmation, and then the menu is destroyed and the main menu scene is loaded. The
 * three buttons at the end only call these static methods.
 */
using System;
using UnityEngine;

public class PauseMenu : MonoBehaviour
{

	#region instance

	/// <summary>
	/// Stays null until Init succeeds and again after ConfirmQuit, and every static method returns
	/// early while it is null.
	/// </summary>
	static PauseMenu pause_menu = null;

	public static void Init ()
	{
		if (pause_menu == null) {
			UnityEngine.Object obj = IOUtils.LoadResource("PauseMenu");
			if (obj != null)
			{
				GameObject prefab = (GameObject) GameObject.Instantiate(obj);
				// Kept across scene changes, so Init creates it only once.
				GameObject.DontDestroyOnLoad(prefab);
				prefab.SetActiveRecursively(false);
				pause_menu = prefab.GetComponent<PauseMenu>();
			}
		}
	}
	#endregion

	public GameObject options;
	public GameMessage confirmation = new GameMessage( -1, -1, 30);

	public static void Show ()
	{
		if (pause_menu == null) {
			return ;
		}
		HudManager.EnableHud (false);
		CollidersUtils.UnignoreItems ();
		CollidersUtils.StackCollidersDisable ();
		pause_menu.gameObject.SetActiveRecursively (true);
		if (pause_menu.options != null) {
			pause_menu.options.SetActiveRecursively(false);
		}
	}
	
	public static void Hide ()
	{
		if (pause_menu == null)
			return;
		// Returns early if the menu is already hidden, so the stack colliders are not enabled
		// again without a matching Show.
		if (pause_menu.gameObject.active == false) {
			return;
		}
		pause_menu.gameObject.SetActiveRecursively (false);
		CollidersUtils.StackCollidersEnable ();
		HudManager.EnableHud (true);
	}
	
	static MonoBehaviour GetPauseMenu ()
	{
		if (pause_menu == null)
			return null;
		return pause_menu;
	}
	
	public static void Quit ()
	{
		if (pause_menu == null) {
			return ;
		}
		// The dialog calls ConfirmQuit by name on the menu instance.
		DialogBox.Show (GameTexts.GetText(pause_menu.confirmation.list_idx, pause_menu.confirmation.msg_idx, 20), GetPauseMenu (), "ConfirmQuit",
		                            DialogBox.GetDialogBox (), "CloseDialog");
	}
	
	void ConfirmQuit ()
	{
		GameObjectsUtils.DeepDestroy (pause_menu.gameObject);
		// Cleared so that a later Init creates a new menu.
		pause_menu = null;
		SceneTransition.ChangeScene (MainMenu.MAIN_MENU_SCENE_IDX);
	}
}

public class QuitToMainMenu : Button
{
	protected override void Action ()
	{
		PauseMenu.Quit ();
	}
}

public class Resume : Button
{
	protected override void Action ()
	{
		PauseMenu.Hide ();
	}
}

public class ShowPauseMenu : Button
{
	protected override void Action ()
	{
		PauseMenu.Show ();
	}
}
