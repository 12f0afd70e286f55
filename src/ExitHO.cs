/*
 * Closes the parent hidden-object scene on click, unless that scene is already completed.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ExitHO : MonoBehaviour 
{
	[HideInInspector]
	public HiddenObject parent_ho;
	
	void InputClick() 
	{
		if (parent_ho != null && !parent_ho.completed) {
			parent_ho.Close();
		}
	}
}
