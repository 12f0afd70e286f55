using UnityEngine;

/// <summary>
/// Help button of a zoom window. The window sets parent on Show and hides the renderer when it
/// has no help, and a tap then does nothing.
/// </summary>
[RequireComponent (typeof (Collider))]
public class ZoomHelp : MonoBehaviour
{
	[HideInInspector]
	public ZoomWindow parent;

	void InputClick()
	{
		if (parent != null && renderer != null && renderer.enabled)
		{
			parent.ShowHelp();
		}
	}
}
