using UnityEngine;

/// <summary>
/// Run state shared by the scene changes and the events.
/// </summary>
public class Loading
{
	/// <summary>
	/// True while the game may run its events: false while a scene loads or a movie plays, true
	/// once the level is loaded (SceneTransition, or the scene root itself).
	/// </summary>
	public static bool game_active = false;

	/// <summary>
	/// Set before a scene change that leaves the game locations (EnterArchery); SceneTransition
	/// then saves and unloads the game systems and clears it.
	/// </summary>
	public static bool uninit = false;
}
