/*
 * Closes the parent purchase popup without buying. In any scene other than index 0, it also
 * returns to the main menu scene.
 */
using UnityEngine;

public class UpgradeHide : Button {
	PurchaseScreen purchase;

	void Awake() {
		purchase = transform.parent.GetComponent<PurchaseScreen>();
	}

	protected override void Action() {
		if(purchase) {
			purchase.Hide();
		}
		if(Application.loadedLevel != 0) {
			SceneTransition.ChangeScene(MainMenu.MAIN_MENU_SCENE_IDX);
		}
	}
}
