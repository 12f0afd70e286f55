/*
 * Closes the parent RateScreen without rating. It does nothing when the parent lacks one.
 */
using UnityEngine;

public class RateHide : Button {
	RateScreen rate;

	void Awake() {
		rate = transform.parent.GetComponent<RateScreen>();
	}

	protected override void Action() {
		if(rate) {
			rate.Hide();
		}
	}
}
