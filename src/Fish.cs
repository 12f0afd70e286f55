/*
 * Touching a fish that has a manager saves its position as the return point and asks the manager
 * to start dragging it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Fish : MonoBehaviour 
{
	[HideInInspector]
	public FishManager manager;
	[HideInInspector]
	public Vector3 start_pos;
	public ScaleFish scale_fish;

	private void InputTouch()
	{
		if (manager != null) 
		{
			start_pos = transform.position;
			manager.TakeFish(this);
		}
	}
}
