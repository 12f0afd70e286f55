/*
 * Leave button with confirmation; ConfirmQuit closes aiming mode, pays gold through
 * ArcheryCompetition.Quit and changes to scene 6.
 */
using UnityEngine; 

public class ExitArchery : MonoBehaviour
{
	void InputClick()
	{
		DialogBox.Show(GameTexts.GetText(0, 26, 20), this, "ConfirmQuit", DialogBox.GetDialogBox(), "CloseDialog");
	}

	void ConfirmQuit()
	{
   		Abilities.UnselectAbility();
		ArcheryMode.Set(false, true, false);
		DialogBox.Hide();

		ArcheryCompetition.Quit();
		SceneTransition.ChangeScene(6);
	}
}
