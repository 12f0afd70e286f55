/*
 * Button on a profile row that, once the player confirms in a dialog, deletes the profile at its
 * index through the scene's Profiles component.
 */
using System;
using UnityEngine;

public class DeleteProfile : Button
{
	Profiles profiles;

	/// <summary>
	/// Row position in the profile list; ProfileShower.Refresh sets it, and -1 until then.
	/// </summary>
	public int index = -1;

	public GameMessage confirmation = new GameMessage( -1, -1, 30);

	protected override void OnAwake ()
	{
		profiles = (Profiles)FindObjectOfType (typeof(Profiles));
	}
	
	protected override void Action ()
	{
		if (profiles == null)
			return;
		DialogBox.Show (GameTexts.GetText(confirmation.list_idx, confirmation.msg_idx, 20), this, "ConfirmDelete",
		                            DialogBox.GetDialogBox (), "CloseDialog");
	}

	/// <summary>
	/// DialogBox calls this by its name after the player confirms.
	/// </summary>
	void ConfirmDelete ()
	{
		profiles.DeleteProfile (index);
		DialogBox.Hide ();
	}
}
