/*
 * Profile list panel that rebuilds one row per stored profile from the "ProfileShower" resource.
 * Each row gets its name label, and the delete and select components get the row's index. Show and
 * Hide disable and then re-enable the stack colliders.
 */
using System;
using UnityEngine;

public class ProfileShower : MonoBehaviour
{
	const float START_OFFSET = 45f;
	const float SHOWER_OFFSET = -19.625f;

	UnityEngine.Object shower_res;

	void Awake ()
	{
		shower_res = IOUtils.LoadResource ("ProfileShower");
	}

	public void Refresh ()
	{
		// Old rows are found by name; clones of the resource have names containing
		// "ProfileShower".
		for (int i=0; i<transform.GetChildCount(); i++) {
			Transform child = transform.GetChild (i);
			if (child.name.Contains ("ProfileShower")) {
				UnityEngine.Object.DestroyObject (child.gameObject);
			}
		}
		if (shower_res) {
			for (int i = 0; i < Profiles.CountProfiles(); i++) {
				GameObject row = (GameObject)GameObject.Instantiate (shower_res);
				row.transform.parent = transform;
				// Rows go down from y 45 in steps of 19.625; row 2, for example, sits at y 5.75.
				row.transform.localPosition = new Vector3 (0, START_OFFSET + SHOWER_OFFSET * i, 0);
				ProfileName ProfName = row.GetComponentInChildren<ProfileName> ();
				if (ProfName != null) {
					TextMesh mesh = ProfName.GetComponent<TextMesh> ();
					if (mesh != null) {
						mesh.text = Profiles.GetProfileName (i);
					}
				}
				DeleteProfile delp = row.GetComponentInChildren<DeleteProfile> ();
				if (delp != null) {
					delp.index = i;
				}
				ProfileSelection selp = row.GetComponentInChildren<ProfileSelection> ();
				if (selp != null) {
					selp.index = i;
					selp.Refresh ();
				}
			}
		}
	}
	public void Hide ()
	{
		// Returns early if already hidden, so the stack colliders are not enabled twice.
		if (gameObject.active == false) {
			return ;
		}
		gameObject.SetActiveRecursively (false);
		CollidersUtils.StackCollidersEnable ();
	}
	public void Show ()
	{
		CollidersUtils.UnignoreItems ();
		CollidersUtils.StackCollidersDisable ();
		gameObject.SetActiveRecursively (true);
		if (shower_res != null) {
			Refresh ();
		}
	}
}
