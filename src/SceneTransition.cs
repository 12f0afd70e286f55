using UnityEngine;

/// <summary>
/// Changes scene: saves the game systems, unloads them when leaving the game, and loads the level.
/// A kept object hears OnLevelWasLoaded to end the change.
/// </summary>
public class SceneTransition : MonoBehaviour
{
	static SceneTransition transition = null;
	static bool loading = false;

	public static void ChangeScene(int scene)
	{
		Debug.Log("change scene " + scene);
		if (transition == null)
		{
			GameObject go = new GameObject("SceneTransition");
			DontDestroyOnLoad(go);
			transition = go.AddComponent<SceneTransition>();
		}
		loading = true;
		global::Loading.game_active = false;

		Savers.Save();
		// Archery (Loading.uninit) and the main menu run without the game's HUD and items.
		if (global::Loading.uninit || scene == MainMenu.MAIN_MENU_SCENE_IDX)
		{
			global::Loading.uninit = false;
			Savers.Uninit();
			AreaSpecific.UninitGame();
		}
		Application.LoadLevel(scene);
	}

	/// <summary>
	/// True while a change is under way.
	/// </summary>
	public static bool Loading()
	{
		return loading;
	}

	void OnLevelWasLoaded(int level)
	{
		loading = false;
		global::Loading.game_active = true;
	}
}
