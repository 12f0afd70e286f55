/*
 * Board-side plank that tracks its slot state, swaps visibility with its HUD plank, pulses its
 * scale while tap-selected, and turns a long touch into a drag.
 */
using UnityEngine;

public class WoodPlankScene : MonoBehaviour {
    public WoodPlacement placement;
    public bool placed = false;
    /// <summary>
    /// True once the plank is on the board rather than in the HUD.
    /// </summary>
    public bool is_active = false;
    [HideInInspector]
    public WoodPlankHUD hud_plank;
    [HideInInspector]
    public HouseMinigame minigame;
    bool start_scaling = false;
    bool scale_up = false;
    float c_scale = 1.0f;
    /// <summary>
    /// A positive value means a touch is pending. HouseMinigame resets it to -1 when it takes the
    /// touch as a tap.
    /// </summary>
    [HideInInspector]
    public float pick_timer = -1.0f;
    void InputTouch() {
        // A plank already on its correct slot ignores touches.
        if( placed ) {
            return;
        }
        pick_timer = 0.2f;
    }

    public void Revert(bool ret) {
        start_scaling = false;
        transform.localScale = Vector3.one;

        // With ret true the plank leaves the board and its HUD plank shows again.
        is_active = !ret;
        if( !is_active ) {
            gameObject.active = false;
            hud_plank.gameObject.active = true;
        }
    }

    public void Show() {
        gameObject.active = true;
        hud_plank.gameObject.active = false;
        // A plank not yet on the board starts from its HUD plank's position.
        if( !is_active ) {
            transform.position = hud_plank.transform.position;
        }
    }

    public void StartScale() {
        // The pulse runs between 1.3 and 1.0 in scale. A plank already on the board moves to z
        // -150 so it draws in front.
        c_scale = 1.3f;
        start_scaling = true;
        scale_up = true;
        if( is_active ) {
            transform.position = new Vector3(transform.position.x, transform.position.y, -150.0f);
        }
    }

    // Update is called once per frame
    void Update() {

        if( pick_timer > 0.0f ) {
            pick_timer -= Time.deltaTime;
            if( InputManager.inputCount > 0 ) {
                if( pick_timer < 0.0f ) {
                    minigame.DragPlank(this);
                }
            }
        }

        if( start_scaling ) {
            float newvalue;
            bool end = MathUtils.Move(transform.localScale.x, c_scale, Time.deltaTime, out newvalue);
            // Whenever Move returns false, the target flips between 1.3 and 1.0, which keeps the
            // pulse going.
            if( !end ) {
                scale_up = !scale_up;
                if( scale_up ) {
                    c_scale = 1.3f;
                }
                else {
                    c_scale = 1.0f;
                }
            }
            transform.localScale = new Vector3(newvalue, newvalue, newvalue);
        }
    }
}
