using UnityEngine;

/// <summary>
/// Removes the paywall object as soon as the Amazon listener reports demo_android as 1.
/// </summary>
public class Paywall : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (AmazonIAPEventListener.demo_android == 1) {
			Destroy(gameObject);
		}
	}
}
