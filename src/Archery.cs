using UnityEngine;

/// <summary>
/// Shoots arrows at ability interactions and keeps the archery cups a profile has won.
/// </summary>
public class Archery
{
	/// <summary>
	/// The arrow comes from the "Arrow" resource ("FireArrow" for a fire arrow, if there is one), or
	/// is a bare Arrow, and flies from its start to the screen point pos.
	/// </summary>
	public static void CreateArrow(AbilityInteraction interaction, Vector2 pos, bool fire)
	{
		Object prf = null;
		if (fire)
			prf = IOUtils.LoadResource("FireArrow");
		if (prf == null)
			prf = IOUtils.LoadResource("Arrow");

		GameObject go = (prf != null) ? (GameObject)Object.Instantiate(prf) : new GameObject("Arrow");
		Arrow arrow = go.GetComponent<Arrow>();
		if (arrow == null)
			arrow = go.AddComponent<Arrow>();
		if (go.GetComponent<PackedSprite>() == null)
			go.AddComponent<PackedSprite>();

		arrow.Begin(interaction, pos);
		interaction.Shoot(arrow);
	}

	const int MAX_CUPS = 7;

	public static void EraseData(string profile)
	{
		for (int i = 0; i < MAX_CUPS; i++)
		{
			IOUtils.Delete(profile + "ArcheryCup" + i);
		}
	}

	/// <summary>
	/// Stored as "<profile>ArcheryCup<cup>".
	/// </summary>
	public static void Win(int cup)
	{
		Debug.Log("archery cup " + cup + " won");
		IOUtils.Store(Profiles.GetCurrentProfileName() + "ArcheryCup" + cup, 1);
	}
}
