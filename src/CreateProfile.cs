/*
 * Button that asks the scene's Profiles component to create a profile when pressed.
 */
using System;
using UnityEngine;

public class CreateProfile : Button
{
	Profiles profiles;

	protected override void OnAwake ()
	{
		profiles = (Profiles)FindObjectOfType (typeof(Profiles));
	}
	
	protected override void Action ()
	{
		if (profiles != null) {
			profiles.CreateProfile ();
		}
	}
}
