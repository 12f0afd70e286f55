using UnityEngine;

/// <summary>
/// Touch handler that asks the Google store to restore earlier purchases.
/// </summary>
public class AlreadyPaid : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	void InputTouch() {
		GALDEVEXGoogleStore.RestorePurchases(false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
