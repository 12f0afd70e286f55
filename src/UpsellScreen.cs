/*
 * Start, Update and Show are all empty, so this component does nothing.
 */
using UnityEngine;

public class UpsellScreen : MonoBehaviour {

    void Start () {
	
	}
	
	void Update () {
	
	}
    void Show () {
    }
}
