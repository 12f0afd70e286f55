/*
 * Switches the aiming overlay on and off and turns a press-and-release of the pointer into an
 * arrow shot. Set shows the overlay, hides the HUD and cursor, and stacks collider ignores for
 * every interaction while aiming. Each frame while the pointer is down, Update moves the crosshair
 * to the pointer plus Arrow.archery_offset and asks FindAbilityInteraction for the interaction
 * under it. On release, the last such interaction receives an arrow from Archery.CreateArrow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;  

public class ArcheryMode : MonoBehaviour
{
	/// <summary>
	/// Single instance set in Awake; Set does nothing while it is null.
	/// </summary>
	public static ArcheryMode archery_mode = null;
	
	[HideInInspector] public ArcheryTarget crosshair;

	PackedSprite ps;
	AbilityInteraction c_interaction;

	bool fire;

	void Awake()
	{
		archery_mode = this;

		crosshair = GetComponentInChildren<ArcheryTarget>();	
		ps = crosshair.GetComponent<PackedSprite>();

		// The overlay starts hidden, and its active state is what Set compares against.
		gameObject.SetActiveRecursively(false);
	}

	public static void Set(bool on, bool allow_exit, bool _fire)
	{
		if (archery_mode == null)
			return;

		// nothing to do
		if (archery_mode.gameObject.active == on)
			return;

		HudManager.EnableHud(!on);
		if (on)
		{
			// Rebuilds the ignore list from scratch with every interaction's collider before
			// disabling the stack; leaving restores it with StackCollidersEnable.
			CollidersUtils.UnignoreItems();
			AbilityInteraction[] all_items = (AbilityInteraction [])FindObjectsOfType(typeof(AbilityInteraction));
			foreach (AbilityInteraction ab in all_items)
				CollidersUtils.AddIgnoreCollider(ab.collider);
			CollidersUtils.StackCollidersDisable();

			archery_mode.fire = _fire;
		}
		else
			CollidersUtils.StackCollidersEnable();

		archery_mode.gameObject.SetActiveRecursively(on);

		// The crosshair stays hidden until the pointer is pressed, and Update then shows it.
		if (archery_mode.crosshair != null)
			archery_mode.crosshair.gameObject.active = false;

		// When exit is not allowed, the leave button's children are switched off and its script
		// disabled, while its own object stays active.
		if ((on) && (!allow_exit))
		{
			Debug.Log("Leave ARchery");
			LeaveArchery tmp = archery_mode.GetComponentInChildren<LeaveArchery>();
			if (tmp != null)
			{
				tmp.gameObject.SetActiveRecursively(false);
				tmp.gameObject.active = true;
				tmp.enabled = false;
			}
		}

		Cursors.is_enabled = !on;
	}

	/// <summary>
	/// Projects the crosshair and each interaction whose collider is on (a popup switches them off)
	/// into screen space and keeps those whose box holds the crosshair centre.
	/// </summary>
	AbilityInteraction FindAbilityInteraction()
	{
		Bounds bounds = crosshair.collider.bounds;
		Vector3 start = bounds.center - bounds.extents;
		Vector3 stop = bounds.center + bounds.extents;
		Camera c = GameObjectsUtils.FindCamera(crosshair.gameObject.layer);
		Vector3 scr_pos = c.WorldToScreenPoint(start);
		Vector3 scr_pos1 = c.WorldToScreenPoint(stop);
		Bounds b = CollidersUtils.CreateBounds(scr_pos, scr_pos1);

		AbilityInteraction result = null;
		AbilityInteraction[] all_items = (AbilityInteraction [])FindObjectsOfType(typeof(AbilityInteraction));
		if (all_items != null)
		{
			List<AbilityInteraction> ints = new List<AbilityInteraction> ();
			List<Vector3> centers = new List<Vector3>();

			foreach (AbilityInteraction ab in all_items)
			{
				Bounds ab_bounds = ab.collider.bounds;
				start = ab_bounds.center - ab_bounds.extents;
				stop = ab_bounds.center + ab_bounds.extents;
				c = GameObjectsUtils.FindCamera(ab.gameObject.layer);
				scr_pos = c.WorldToScreenPoint(start);
				scr_pos1 = c.WorldToScreenPoint(stop);
				// Giving the interaction box the crosshair's screen z makes Contains depend only
				// on screen x and y.
				scr_pos.z = b.center.z;
				scr_pos1.z = b.center.z;

				Bounds cmp_b = CollidersUtils.CreateBounds(scr_pos, scr_pos1);
				if ((ab.collider.enabled) && (cmp_b.Contains(b.center)) && (ab.InteractMatch()))
				{
					ints.Add(ab);
					centers.Add(cmp_b.center);
				}
			}

			float dist = -1;
			for (int i=0; i<ints.Count; ++i)
			{
				AbilityInteraction ai = ints[i];

				// diff compares far z faces, crosshair max z minus interaction max z, and the
				// largest diff wins. With crosshair max z 5, A at 3 gives diff 2 and B at 1 gives
				// diff 4, so B is chosen.
				float diff = bounds.center.z + bounds.extents.z -  ai.collider.bounds.center.z - ai.collider.bounds.extents.z;
				if ((result == null) || (dist < diff))
				{
					result = ai;
					dist = diff;
				}
				else if (dist == diff)
				{
					float magn1 = (bounds.center - ai.collider.bounds.center).magnitude;
					float magn2 = (bounds.center - result.collider.bounds.center).magnitude;
					if (magn1 < magn2)
					{
						result = ai;
						dist = diff;
					}
				}
			}
		}

		return result;
	}

	void Update()
	{
		if (crosshair != null)
		{
			if (InputManager.inputCount == 0)
			{
				// Release fires only if the crosshair was shown, so one press gives at most one
				// arrow, aimed at the pointer's last position.
				if ((crosshair != null) && (crosshair.gameObject.active))
				{
					crosshair.gameObject.active = false;
					if (c_interaction != null)
					{
						Archery.CreateArrow(c_interaction, InputManager.position, fire);
						c_interaction = null;
					}
				}
			}
			else
			{
				if (crosshair != null)
				{
					crosshair.gameObject.active = true;
					Camera c = GameObjectsUtils.FindCamera(crosshair.gameObject.layer);
					// Same offset that Arrow.Begin adds to the target point, so the crosshair
					// marks where the arrow lands.
					Vector2 scr_pos = InputManager.position + Arrow.archery_offset;
					Vector3 pos = c.ScreenToWorldPoint(scr_pos);
					pos.z = crosshair.transform.position.z;
					crosshair.transform.position = pos;
				}

				AbilityInteraction item = FindAbilityInteraction();
				if (item == null)
				{
					ps.RevertToStatic();
					c_interaction = null;
				}
				else
				{
					ps.DoAnim(0);
					c_interaction = item;
				}
			}
		}
	}
}
