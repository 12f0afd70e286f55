/*
 * Highlight bar behind the name in the new-profile popup, sized to the width of the name text. A
 * click toggles the bar and reopens the keyboard on the EnterName clone, and Hide turns the bar
 * off.
 */
using UnityEngine;

public class ProfileHighlight : MonoBehaviour
{
	public GameObject mesh_highlight;
	public TextMesh player_name;

	[HideInInspector]
	public bool highlighted = false;
	void Start ()
	{
		Debug.Log ("sunt in awake!!!!la mizerie de profile highlight");
		highlighted = true;
		mesh_highlight.renderer.enabled = true;
		if (highlighted == true) {
			// The bar is scaled to a tenth of the text width and centred on it: for a width of 30,
			// the z scale is 3 and x is 15.
			float newscaley = (player_name.renderer.bounds.size.x / 10);
			mesh_highlight.transform.localScale = new Vector3 (1, 1, newscaley);
			Vector3 newpos = mesh_highlight.transform.localPosition;
			newpos.x = player_name.renderer.bounds.size.x / 2;
			mesh_highlight.transform.localPosition = newpos;
		}
	}
	void InputClick ()
	{
		highlighted = !highlighted;
		mesh_highlight.renderer.enabled = highlighted;
		if (highlighted == true) {
			float newscaley = (player_name.renderer.bounds.size.x / 10);
			mesh_highlight.transform.localScale = new Vector3 (1, 1, newscaley);
			Vector3 newpos = mesh_highlight.transform.localPosition;
			newpos.x = player_name.renderer.bounds.size.x / 2;
			mesh_highlight.transform.localPosition = newpos;
		}
		// Finds the popup by its clone name to bring the keyboard back.
		GameObject obj = GameObject.Find ("EnterName(Clone)");
		if (obj != null && obj.GetComponent<ShowKeyboard> () != null) {
			obj.GetComponent<ShowKeyboard> ().Show ();
		}
	}
	public void Hide ()
	{
		highlighted = false;
		mesh_highlight.renderer.enabled = false;
	}
}
