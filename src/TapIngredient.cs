/*
 * Hovering shows the selection highlight. A click sets tapped and hides the highlight, and Cooking
 * reads and clears tapped. Cooking also sets clickable.
 */
using UnityEngine;

public class TapIngredient : MonoBehaviour
{
	public GameObject selection;
	
	[HideInInspector]
	public bool clickable = false;
	[HideInInspector]
	public bool tapped = false;

	void InputOver()
    {
		if ( selection != null )
        {
			selection.active = true;
		}
    }

	void InputClick()
    {
		tapped = true;

		if ( selection != null )
        {
			selection.active = false;
		}
    }

	void InputOut()
    {
		if ( selection != null )
        {
			selection.active = false;
		}
	}
}
