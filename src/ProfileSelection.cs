/*
 * Clickable area of a profile row that marks whether that row is the current profile. In Anim mode
 * the sprite plays its first animation on hover or selection and goes back to static otherwise. In
 * Texture mode the sprite is shown only while selected. Clicking another row asks Profiles to
 * change profile.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ProfileSelection : MonoBehaviour
{
	public enum SelectionType
	{
		SelectionType_Anim,
		SelectionType_Texture
	}
	public SelectionType selection_type;

	PackedSprite sprite;
	Profiles profiles;
	[HideInInspector]
	public int index = -1;

	void Awake ()
	{
		profiles = (Profiles)FindObjectOfType (typeof(Profiles));
		
		sprite = GetComponent<PackedSprite> ();
		if (sprite && selection_type == SelectionType.SelectionType_Texture) {
			// In Texture mode the sprite starts hidden until Refresh finds this row is the current
			// profile.
			sprite.renderer.enabled = false;
		}
	}
	void InputOver ()
	{
		if (sprite != null && selection_type == SelectionType.SelectionType_Anim) {
			if (sprite.animations.Length > 0) {
				sprite.PlayAnim (0);
			}
		}
	}

	void InputOut ()
	{
		// The current profile's row keeps its animation when the pointer leaves.
		if (Profiles.current_profile == index) {
			return;
		}
		if (sprite != null && selection_type == SelectionType.SelectionType_Anim) {
			if (sprite.animations.Length > 0) {
				sprite.RevertToStatic ();
			}
				}
	}
	
	void InputClick ()
	{
		// Clicking the current profile changes nothing.
		if (Profiles.current_profile == index) {
			return;
		}

		profiles.ChangeProfile (index);

	}

	/// <summary>
	/// Shows the sprite's state for whether this row is the current profile; ProfileShower calls it
	/// after setting index.
	/// </summary>
	public void Refresh ()
	{
		if (sprite != null) {
			if (Profiles.current_profile == index) {
				if (selection_type == SelectionType.SelectionType_Anim) {
						if (sprite.animations.Length > 0) {
							sprite.PlayAnim (0);
						}
				} else if (selection_type == SelectionType.SelectionType_Texture) {
					sprite.renderer.enabled = true;
				}
			} else {
				if (selection_type == SelectionType.SelectionType_Anim) {
					if (sprite.animations.Length > 0) {
						sprite.RevertToStatic ();
					}
				} else if (selection_type == SelectionType.SelectionType_Texture) {
					sprite.renderer.enabled = false;
				}
			}
		}
	}

}
