/*
 * A tap requests a rating, then hides the parent RateScreen if one is found.
 */
using UnityEngine;

public class RateBtn : Button {
	RateScreen rate;

	void Awake() {
		rate = transform.parent.GetComponent<RateScreen>();
	}
	
	protected override void Action() {
		ExternSupport.support.Rate();
		if(rate) {
			rate.Hide();
		}
	}
}
