using UnityEngine;

/// <summary>
/// Something an ability can be used on, found by ArcheryMode under the crosshair. When the arrow
/// shot at it lands, its action runs (a target's action calls BullseyeHit or TargetHit on the
/// ArcheryPlay object).
/// </summary>
[RequireComponent(typeof(Collider))]
public class AbilityInteraction : MonoBehaviour
{
	/// <summary>
	/// Seconds a landed arrow stays, as long as ArcheryPlay shows the hit target.
	/// </summary>
	const float ARROW_STAY = 1f;

	public int ability = 0;
	public EventAction action;

	/// <summary>
	/// True while an arrow flies towards this; moving targets hold still meanwhile.
	/// </summary>
	[HideInInspector] public bool waiting_arrow = false;
	Arrow arrow;

	public bool InteractMatch()
	{
		return ability == Abilities.selected;
	}

	internal void Shoot(Arrow shot)
	{
		arrow = shot;
		waiting_arrow = true;
	}

	void Update()
	{
		if (!waiting_arrow)
			return;
		if (arrow != null && !arrow.end)
			return;

		waiting_arrow = false;
		if (arrow != null)
			Destroy(arrow.gameObject, ARROW_STAY);
		arrow = null;

		if (action != null)
		{
			action.owner = gameObject;
			action.Action();
		}
	}
}
