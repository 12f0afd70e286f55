/*
 * Shows the rating popup while ads and other colliders are paused. Hide restores both in reverse
 * order.
 */
using UnityEngine;

public class RateScreen : MonoBehaviour {
	public void Show() {
		ExternSupport.support.StopAds();
		CollidersUtils.UnignoreItems();
		CollidersUtils.StackCollidersDisable();
		gameObject.SetActiveRecursively(true);
	}

	public void Hide() {
		gameObject.SetActiveRecursively(false);
		CollidersUtils.StackCollidersEnable();
		ExternSupport.support.StartAds();
	}
}
