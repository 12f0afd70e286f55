using UnityEngine;

/// <summary>
/// Added by HiddenObject to each object to find. A tap hands the object to the open hidden-object
/// scene, which decides whether it counts.
/// </summary>
public class ItemHiddenObject : MonoBehaviour
{
	[HideInInspector]
	public string display_name = string.Empty;

	void InputClick()
	{
		HiddenObject ho = HiddenObject.hidden_object;
		// No taps count once the round is completed and the window is about to close.
		if (ho == null || ho.completed)
			return;
		Debug.Log("tapped ho " + name + " " + display_name);
		ho.FindObject(this);
	}
}
