/*
 * Confirm button for the new-profile popup: it checks the typed name and then closes the popup,
 * shows a message or creates the profile. EnterProfileName.Awake fills new_profile, and Profiles
 * does the storing and closing. A message's callback goes back to ShowKeyboard, so the player can
 * type again.
 */
using System;
using UnityEngine;

public class DoneEnterProfile : Button
{
	Profiles profiles;
	[HideInInspector]
	public EnterProfileName new_profile;

	public GameMessage no_profile = new GameMessage( -1, -1, 30);
	public GameMessage duplicate_profile = new GameMessage( -1, -1, 30);

	protected override void OnAwake ()
	{
		profiles = (Profiles)FindObjectOfType (typeof(Profiles));
		
	}
	
	protected override void Action ()
	{
		if (profiles != null && new_profile != null) {
			
			string name = new_profile.GetName ();
			// An empty name only closes the popup if a profile already exists; otherwise the
			// player must create one.
			if (name.Length == 0) {
				
				if (Profiles.CountProfiles () > 0) {
					profiles.ClosePopup ();
				} else {
					GameObject go = GeneralMessage.Show (GameTexts.GetText(no_profile.list_idx, no_profile.msg_idx, 21), this, "ShowKeyboard");
					if (go != null) {
						go.transform.localPosition = new Vector3 (0, 25, go.transform.localPosition.z);
					}
				}
			} else if (profiles.HasProfile (name)) {
				GameObject go = GeneralMessage.Show (GameTexts.GetText(duplicate_profile.list_idx, duplicate_profile.msg_idx, 21), this, "ShowKeyboard");
				if (go != null) {
					go.transform.localPosition = new Vector3 (0, 25, go.transform.localPosition.z);
				}
			} else {
				// The game mode is stored under the profile name plus "GameMode", so it is found
				// by name.
				profiles.InsertProfile (name);
				if (new_profile.game_mode != null) {
					int new_mode = new_profile.game_mode.Selected ();
					IOUtils.Store (name + "GameMode", new_mode);
				}
				profiles.ClosePopup ();
				profiles.HideProfiles ();
			}
		}
	}
	
	void ShowKeyboard ()
	{
		if (profiles != null) {
			profiles.ShowKeyboard ();
		}
	}
}
