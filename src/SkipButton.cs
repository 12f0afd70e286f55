/*
 * Its action finishes whichever of the linked minigame and hidden object are set.
 */
using UnityEngine;

public class SkipButton : Button {

	public Minigame minigame;
	public HiddenObject hidden_object = null;

	protected override void Action(){
		
		//finish minigame
		if (minigame != null) {
			minigame.FinishMinigame();
		}

		//finish hidden object
		if (hidden_object != null) {
			hidden_object.Finish();
		}
	}

}
