/*
 * Popup where the player types a new profile name, with an optional game-mode choice. Awake links
 * it to its child ShowKeyboard, DoneEnterProfile and ProfileHighlight. Update copies the
 * keyboard's text into the name label each frame. Show and Hide disable and then re-enable the
 * stack colliders, so they must be called in pairs.
 */
using UnityEngine;

public class EnterProfileName : MonoBehaviour
{
	public TextMesh text_name;
	public RadioGroup game_mode;

	ShowKeyboard show_keyboard;
	DoneEnterProfile done;
	ProfileHighlight highlight;

	[HideInInspector]
	public bool show_key = false;
	void Awake ()
	{
		show_keyboard = GetComponentInChildren<ShowKeyboard> ();
		if (show_keyboard == null) {
			// If no child has a keyboard, one is added here so the fields below are never left
			// unset.
			show_keyboard = gameObject.AddComponent<ShowKeyboard>();
		}
		done = GetComponentInChildren<DoneEnterProfile> ();
		if (done != null) {
			done.new_profile = this;
		}
		highlight = GetComponentInChildren<ProfileHighlight> ();
		if (show_keyboard != null) {
			show_keyboard.highlight = highlight;
			show_keyboard.player_name = text_name;
		}
	}
	public string GetName ()
	{
		if (text_name == null) {
			return string.Empty;
		}
		return text_name.text;
	}
	public void Show ()
	{
		CollidersUtils.UnignoreItems ();
		CollidersUtils.StackCollidersDisable ();
		show_key = true;
		gameObject.SetActiveRecursively (true);
		if (text_name != null) {
			// The label starts with a default game text, which Update replaces with the keyboard's
			// text.
			text_name.text = GameTexts.GetText(0, 232, 20);
			ShowKeyboard ();
		}
		if (highlight != null) {
			highlight.Hide ();
		}
	}
	
	public void ShowKeyboard ()
	{
		// In the editor there is no on-screen keyboard, so this only logs a warning.
		if (Application.isEditor) {
			Debug.LogWarning ("show keyboard");
		} else if (show_keyboard != null) {
			show_keyboard.Show ();
		}
	}
	
	public void Hide ()
	{
		show_key = false;
		gameObject.SetActiveRecursively (false);
		CollidersUtils.StackCollidersEnable ();
		if (show_keyboard != null) {
			show_keyboard.Hide ();
		}
	}
	
	void Update ()
	{
		if (text_name != null && show_keyboard != null) {
			text_name.text = show_keyboard.GetText ();
		}
	}
}
