/*
 * Starts competition idx on click; competition 6 costs 20 gold and shows a message instead when
 * the player has less, otherwise the scene changes to 26.
 */
using UnityEngine;

public class EnterArchery : MonoBehaviour
{
	public int idx;
	public EventAction action;

	void InputClick()
	{
		if (idx == 6)
		{
			if (Gold.GetGold() < 20)
			{
				MessageManager.ShowMessage(1, 63, 0, 4.0f, "Cursors");
				return;
			}
			Gold.AddGold(-20);
		}

		action.Action();
		ArcheryCompetition.current_competition = idx;
		Loading.uninit = true;
		SceneTransition.ChangeScene(26);
	}
}
