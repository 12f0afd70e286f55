/*
 * Touching this while the fish manager is active swaps it back to its fish and restarts the drag.
 * It stays parented under parent while that object is active.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ScaleFish : MonoBehaviour 
{
	public GameObject parent;
	[HideInInspector]
	public Fish fish;

	private void InputTouch()
	{
		if (!fish.manager.gameObject.active) return;
		gameObject.active = false;
		fish.gameObject.active = true;
		fish.manager.TakeFish(fish);
	}

	private void Update()
	{
		if (parent.active) gameObject.transform.parent = parent.transform;
	}
}
