using UnityEngine;

/// <summary>
/// Starts the full-unlock purchase on touch and removes itself once demo_google is 1.
/// </summary>
public class Purchase : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	void InputTouch() {
		GALDEVEXGoogleStore.StartPurchase("veltalia.gpl.robinsquest.fullunlock", false);
	}

	// Update is called once per frame
	void Update () {
		if (GoogleInAppPurchase.demo_google == 1) {
			Destroy(gameObject);
		}
	}
}
