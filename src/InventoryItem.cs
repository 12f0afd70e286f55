using UnityEngine;

[RequireComponent(typeof( PackedSprite))]
[RequireComponent(typeof( Rigidbody))]
public class InventoryItem : MonoBehaviour 
{
    private Vector3 screenPos;
	private Vector3 currentScreenPos, currentPos, offset;
	public int idx = -1;
	public int capacity = 0;
	public int pieces = 0;
	[HideInInspector]
	public Vector3 initpos;
	[HideInInspector]
	public float timer = -1.0f;	
		
	void Awake()
	{
		BoxCollider bc = GetComponent<BoxCollider>();
		// This enlarges the touch area to 20x20 regardless of the sprite size.
		bc.size = new Vector3 (20.0f, 20.0f, 1.0f);
	}
	
	void InputTouch()
    {       
		// if at least another hud item has been clicked
        // we can not drag the new one, because the player is
        // trying to combine items
        if(Hud.s_item == null)
		{
			// Dragging starts only if input is still held when this 0.2 s delay runs out; a short
			// tap does not drag.
			timer = 0.2f;
		}
    }
	
	void Update()
	{
		// A timer of zero or below is idle; -1 is the idle value before any touch.
		if(timer > 0.0f)
		{
			timer -= Time.deltaTime;
			if(InputManager.inputCount > 0 && timer <= 0.0f)
			{
				Hud.DragItem(gameObject);
			}
		}
	}
	
	public void addNewPiece()
	{
		// Items with capacity 0 or 1 never stack, and pieces is capped at capacity.
		if(capacity > 1)
		{
			if(pieces < capacity)
			{
				pieces++;
			}
		}
		
	}
}
