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
		// The new item waited hidden and untouchable behind the pop-up (Hud._AddItem).
		HudManager.hud.ChangeLevel();
		// This destroys the parent, so the item must sit under a container object.
		GameObjectsUtils.DeepDestroy(transform.parent.gameObject);
		instances--;
		Debug.Log("PresentItem");
	}	
}
