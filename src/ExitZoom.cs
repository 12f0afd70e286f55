/*
 * Closes its parent zoom window on click, at most once while clickable stays false.
 */
using UnityEngine;

[RequireComponent (typeof (Collider))]
public class ExitZoom : MonoBehaviour
{
	[HideInInspector]
	public ZoomWindow parent;
	public bool clickable = true;

	void InputClick()
	{
		if (clickable && parent != null)
		{
			clickable = false;
			parent.Close();
		}
	}
}
