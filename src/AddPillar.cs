using UnityEngine;

public class AddPillar : MonoBehaviour {

	public PillarsSequence sequence; //must be set in inspector
	public int number;
	public EventAction action;

	/// <summary>
	/// Clicks do nothing while the sequence object is inactive. action runs before the number is
	/// recorded.
	/// </summary>
	private void InputClick(){

		//Check if sequence is valid
		if (!sequence.gameObject.active) {
			return;
		}

		//Action
		action.Action();

		sequence.AddPillar(number);
	}
}
