/*
 * A tap runs the support object's Purchase, then closes the parent PurchaseScreen if one is found.
 */
using UnityEngine;

public class UpgradeBtn : Button {
	PurchaseScreen purchase;

	void Awake() {
		purchase = transform.parent.GetComponent<PurchaseScreen>();
	}

	protected override void Action() {
		ExternSupport.support.Purchase();
		if(purchase) {
			purchase.Hide();
		}
	}
}
