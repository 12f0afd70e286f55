/*
 * Records the first hover, which runs its action once, and the first click, which stores this
 * instance in the static first_target.
 */
using UnityEngine;

public class FirstTarget : MonoBehaviour {

	public static FirstTarget first_target = null;
	public EventAction first_hover_action;
	public EventAction first_click_action;
	public bool first_hover = false;
	public bool first_click = false;
	
	private void InputOver()
	{
		if (!first_hover)
		{
			first_hover = true;
			first_hover_action.Action();
		}
	}
	
	private void InputClick()
	{
		if (!first_click)
		{
			first_click = true;
			first_target = this;
		}
	}
}
