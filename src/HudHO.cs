using UnityEngine;

/// <summary>
/// Root of the Hud_ho list that HiddenObject creates for each round. HiddenObject sets
/// slide_camera for the scrolling list; the HOButton arrows under this root slide it.
/// </summary>
public class HudHO : MonoBehaviour
{
	[HideInInspector]
	public Slide slide_camera;

	void Start()
	{
		HOButton[] buttons = GetComponentsInChildren<HOButton>(true);
		foreach (HOButton b in buttons)
		{
			b.hud = this;
		}
	}
}
