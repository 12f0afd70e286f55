/*
 * Button that closes the profile list through the scene's Profiles component.
 */
using System;
using UnityEngine;

public class HideProfiles : Button
{
	Profiles profiles;

	protected override void OnAwake ()
	{
		profiles = (Profiles)FindObjectOfType (typeof(Profiles));
		
	}
	
	protected override void Action ()
	{
		if (profiles != null) {
			profiles.HideProfiles ();
		}
	}
}
