/*
 * Draggable tongs cursor. While held, it follows input inside a clamped area, grabs the pick item
 * when they overlap and carries it. On release it either runs the release action over the target
 * or reverts to the original item and event objects.
 */
using UnityEngine;

public class CursorTongs : MonoBehaviour 
{
	public GameObject original_item;
	public GameObject original_event;
	public BoxCollider revert;
	public BoxCollider pick_item;
	public BoxCollider release_item;
	public bool has_item = false;
	public EventAction release_action;

	private bool held = false;
	private Vector3 pick_pos;

	// Use this for initialization
	void Start () 
	{
		// If input is already down at spawn, the tongs snap to it, clamped to x -100..100 and y
		// -75..75.
		if (InputManager.inputCount > 0)
		{
			Vector3 pos = GameObjectsUtils.MoveObject(gameObject);
			pos.x = Mathf.Clamp(pos.x, -100, 100);
			pos.y = Mathf.Clamp(pos.y,  -75,  75);
			transform.position = pos;
		}
		pick_pos = pick_item.transform.position;
	}

	private void Pick()
	{
		held = true;
	}
	
	private void Update() 
	{
		if (!held) return;
		
		if (InputManager.inputCount == 0)
		{
			if (has_item && collider.bounds.Intersects(release_item.bounds))
			{
				has_item = false;
				release_action.Action();
			}
			else 
			{
				gameObject.active = false;
				original_item.active = true;
				original_event.active = true;
				held = false;
				has_item = false;
				// Reverting moves the pick item back to the position recorded in Start, so an item
				// dropped elsewhere returns to where it began.
				pick_item.transform.position = pick_pos;
			}
		}
		else
		{
			Vector3 pos = GameObjectsUtils.MoveObject(gameObject);
			pos.x = Mathf.Clamp(pos.x, -100, 100);
			pos.y = Mathf.Clamp(pos.y,  -75,  75);
			gameObject.transform.position = pos;
			if (has_item)
			{
				pick_item.transform.position = new Vector3(pos.x - 2f, 
				                                           pos.y + 2f,
				                                           pick_item.transform.position.z);
			}
			else if (collider.bounds.Intersects(pick_item.bounds))
			{
				has_item = true;
			}
		}
	}
}
