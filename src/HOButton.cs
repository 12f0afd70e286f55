/*
 * Pans the HUD's slide camera left or right while the pointer is over this button.
 */
using UnityEngine;

public class HOButton : Button 
{
	[HideInInspector]
	public HudHO hud;
	public bool right = true;
	
	protected override void Over()
	{
		Vector3 dir;
		if (right) {
			dir = new Vector3(1, 0, 0);
		}
		else {
			dir = new Vector3(-1, 0, 0);
		}
		hud.slide_camera.Move (dir, Vector3.zero);
	}
}
