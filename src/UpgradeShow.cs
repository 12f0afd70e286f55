/*
 * Visible only in the demo. It registers itself so SetDemo can toggle it, and a tap opens the
 * purchase popup.
 */
using UnityEngine;

public class UpgradeShow : Button {
	protected override void OnAwake() {
		gameObject.SetActiveRecursively(!ExternSupport.full);

		ExternSupport.upgrade_btn = this;
	}

	protected override void Action() {
		PurchaseScreen.Init();
	}
}
