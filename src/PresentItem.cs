using UnityEngine;

public class PresentItem : MonoBehaviour 
{
	public static int instances = 0;
	
	void Awake()
	{
		// The count goes up when an instance is created and down only on touch; an instance
		// destroyed any other way is never subtracted.
		instances++;
	}
	
	void InputTouch()
	{		
		HudManager.present = null;		
		CollidersUtils.StackCollidersEnable();
		// This destroys the parent, so the item must sit under a container object.
		GameObjectsUtils.DeepDestroy(transform.parent.gameObject);
		instances--;
		// The new items waited hidden and untouchable behind the pop-ups (Hud._AddItem); the last
		// pop-up to close shows them, on whatever page they are.
		if (instances == 0)
		{
			foreach (GameObject item in HudManager.hud.hud_items)
			{
				item.renderer.enabled = true;
				item.collider.enabled = true;
			}
		}
		Debug.Log("PresentItem");
	}	
}
