/*
 * Hidden once the game is rated. It registers itself so RateGame can toggle it, and a tap opens
 * its linked RateScreen.
 */
using UnityEngine;

public class RateShow : Button {
	public RateScreen rate;

	protected override void OnAwake() {
		gameObject.active = !ExternSupport.game_rated;

		ExternSupport.rate_show = this;
	}

	protected override void Action() {
		if(rate) {
			rate.Show();
		}
	}
}
