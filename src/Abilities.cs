using UnityEngine;

/// <summary>
/// The player's abilities (the "# ability" texts: bow, rope, torch). Selecting an unlocked one turns
/// aiming on through ArcheryMode; the AbilityInteractions of that ability are then the targets.
/// </summary>
public class Abilities
{
	const int ABILITY_COUNT = 3;

	public static Abilities ability_manager = new Abilities();

	/// <summary>
	/// Unlocked abilities, by index.
	/// </summary>
	public bool[] abilities = new bool[ABILITY_COUNT];

	/// <summary>
	/// The ability in use, -1 for none.
	/// </summary>
	internal static int selected = -1;

	/// <summary>
	/// allow_exit and fire are handed to ArcheryMode.Set.
	/// </summary>
	public static void SelectAbility(GameObject icon, int idx, bool allow_exit, bool fire)
	{
		if (idx < 0 || idx >= ability_manager.abilities.Length || !ability_manager.abilities[idx])
		{
			Debug.Log("ability " + idx + " is not available");
			return;
		}

		UnselectAbility();
		selected = idx;
		ArcheryMode.Set(true, allow_exit, fire);
	}

	/// <summary>
	/// Callers turn aiming off themselves with ArcheryMode.Set.
	/// </summary>
	public static void UnselectAbility()
	{
		selected = -1;
	}
}
