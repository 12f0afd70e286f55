/*
 * HUD copy of a plank. A touch starts the shared pick timer, and holding input past 0.2 seconds
 * starts a drag of the scene plank.
 */
using UnityEngine;

public class WoodPlankHUD : MonoBehaviour {
    public WoodPlankScene plank;
    [HideInInspector]
    public HouseMinigame minigame;

    void InputTouch() {
        // A release before this runs out leaves the timer positive, which HouseMinigame reads as a
        // tap.
        plank.pick_timer = 0.2f;
    }

    // Update is called once per frame
	void Update () {
	    if( plank.pick_timer > 0.0f ) {
            plank.pick_timer -= Time.deltaTime;
            if( InputManager.inputCount > 0 ) {
                if( plank.pick_timer < 0.0f ) {
                    minigame.DragPlank(plank);
                }
            }
        }
	}
}
