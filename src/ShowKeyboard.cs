using UnityEngine;

/// <summary>
/// The on-screen keyboard of the profile name popup: the typed text shows in player_name as it
/// arrives. The text is kept when the keyboard opens again, and cleared by Hide.
/// </summary>
public class ShowKeyboard : MonoBehaviour
{
	public TextMesh player_name;
	public ProfileHighlight highlight;

	TouchScreenKeyboard keyboard = null;
	string text = string.Empty;

	public void Show()
	{
		Debug.Log("show keyboard");
		keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default, false, false);
	}

	public string GetText()
	{
		return text;
	}

	public void Hide()
	{
		if (keyboard != null)
		{
			keyboard.active = false;
			keyboard = null;
		}
		text = string.Empty;
	}

	void Update()
	{
		if (keyboard == null)
			return;

		if (!keyboard.wasCanceled && keyboard.text != null && keyboard.text != text)
		{
			text = keyboard.text.Trim();
			if (player_name != null)
				player_name.text = text;
			// The highlight bar was sized to the old name.
			if (highlight != null)
				highlight.Hide();
		}
		if (keyboard.done || !keyboard.active)
			keyboard = null;
	}
}
