/*
 * RotationNeighbour pairs a rotation node with a gear type; GearRotation caches the GearPlacement
 * on its own object in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RotationNeighbour
{
	public GearRotation rotation;
	public Gear.GearType gear_type;
}

public class GearRotation : MonoBehaviour
{
	[HideInInspector]
	public GearPlacement placement;
	public List<RotationNeighbour> neighbours = new List<RotationNeighbour>();

	void Awake()
	{
		placement = GetComponent<GearPlacement>();
	}
}
