/*
 * Records pillar numbers in order. After four presses it compares them with correct_sequence, runs
 * finish_action or wrong_action, and starts over.
 */
using UnityEngine;

public class PillarsSequence : MonoBehaviour {

	private const int MAX_SEQUENCE = 4;

	public int[] correct_sequence = new int[MAX_SEQUENCE];
	public int[] current_sequence = new int[MAX_SEQUENCE];

	public EventAction finish_action;
	public EventAction wrong_action;

	public int c_index;

	public void AddPillar(int pillar){

		//add pillar number
		current_sequence[c_index++] = pillar;

		//end of sequence
		if (c_index >= MAX_SEQUENCE) {
			//Check if presses correct sequence
			bool wrong = false;
			for(int i = 0; i < MAX_SEQUENCE; i++){
				if(correct_sequence[i] != current_sequence[i]){
					wrong = true;
					break;
				}
			}

			if(wrong){
				wrong_action.Action();
			}else{
				finish_action.Action();
			}
			// Resetting here means each group of four presses is judged on its own; for example,
			// after a wrong fourth press, recording restarts at the first slot.
			c_index = 0;
		}
	}
}
