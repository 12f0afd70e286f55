/*
 * Modal purchase popup: a single instance is loaded lazily from Resources and cached in a static
 * field. Show and Hide pause and resume ads and swap collider input around the popup.
 */
using UnityEngine;

public class PurchaseScreen : MonoBehaviour {
	static PurchaseScreen screen;

	public void Show() {
		//ignore all
		if(ExternSupport.show_ads) {
			ExternSupport.support.StopAds();
		}
		CollidersUtils.UnignoreItems();

		//child items
		CollidersUtils.AddIgnoreTree(gameObject);

		//remove other colliders
		CollidersUtils.StackCollidersDisable();
		gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// Reverses Show: deactivates the popup, restores the stacked colliders, then resumes ads if
	/// they are enabled.
	/// </summary>
	public void Hide() {
		gameObject.SetActiveRecursively(false);
		CollidersUtils.StackCollidersEnable();
		if(ExternSupport.show_ads) {
			ExternSupport.support.StartAds();
		}
	}

	public static bool Showing() {
		if(screen == null) return false;
		return screen.gameObject.active;
	}

	/// <summary>
	/// Loads the prefab only once and shows it on every call. If the resource is missing, nothing
	/// is shown.
	/// </summary>
	public static void Init() {
		if(screen == null) {
			Object obj = Resources.Load("Pop_Up_Purchase");
			if(obj != null) {
				GameObject go = (GameObject)Object.Instantiate(obj);
				screen = go.GetComponent<PurchaseScreen>();
			}
		}
		if(screen != null) {
			screen.Show();
		}
	}
}
