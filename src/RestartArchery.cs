/*
 * Restart button with confirmation; ConfirmRestart closes aiming mode and has ArcheryPlay reload
 * the round.
 */
using UnityEngine; 

public class RestartArchery : MonoBehaviour
{
	void InputClick()
	{
		DialogBox.Show(GameTexts.GetText(0, 233, 20), this, "ConfirmRestart", DialogBox.GetDialogBox(), "CloseDialog");
	}

	void ConfirmRestart()
	{
   		Abilities.UnselectAbility();
		ArcheryMode.Set(false, true, false);
		DialogBox.Hide();

		ArcheryPlay.Restart();
	}
}
