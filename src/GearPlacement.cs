/*
 * Slot data: the PlaceGear link, the owning minigame and hold_gear_idx.
 */
using UnityEngine;

public class GearPlacement : MonoBehaviour
{
	public PlaceGear place_gear;

	[HideInInspector]
	public GearsMinigame minigame;
	public int hold_gear_idx;
}
