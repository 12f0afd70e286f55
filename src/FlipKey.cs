/*
 * Drives one key in the keys minigame: a touch hands the key to the minigame, which then moves it,
 * may flip it and finally plays a good or bad result animation on it. Grab hides the key's own
 * renderer and shows key_normal in its place. StartFlipping opens a short window in which
 * CheckFlip swaps key_normal and key_flipped. PlayGoodAnim and PlayBadAnim pick the animation that
 * matches the flip state and hide both key objects. Update waits for that animation to finish,
 * returns the key only after a bad result, and then calls the minigame's EndAnim.
 */
using UnityEngine;

public class FlipKey : MonoBehaviour {

    /// <summary>
    /// Seconds a flip request stays open; CheckFlip flips the key only if it runs before Update
    /// counts flip_timer down to zero.
    /// </summary>
    const float FLIP_TIMER = 0.3f;
    /// <summary>
    /// Open flip request. StartFlipping sets it, and CheckFlip, Return, Begin or the timer in
    /// Update clear it.
    /// </summary>
    [HideInInspector]
    public bool start_flip = false;
    /// <summary>
    /// True while key_flipped is the visible object; it also decides which result animation plays.
    /// </summary>
    [HideInInspector]
    public bool flipped = false;
    /// <summary>
    /// Set by PlayBadAnim and cleared by PlayGoodAnim; Update calls Return after the animation only
    /// when it is true.
    /// </summary>
    bool must_return = false;
    /// <summary>
    /// Non-null while a result animation is running, which Update polls.
    /// </summary>
    PackedSprite anim_to_play = null;
    
    public GameObject key_normal;
    public GameObject key_flipped;

    public PackedSprite good_anim_normal;
    public PackedSprite bad_anim_normal;
    public PackedSprite good_anim_flipped;
    public PackedSprite bad_anim_flipped;

    KeysMinigame minigame;
    Vector3 start_pos;
    float flip_timer;
   

    public void Begin(KeysMinigame mg) {
        minigame = mg;
        start_flip = false;
        flipped = false;
        if( key_normal ) {
            key_normal.active = false;
        }
        if( key_flipped ) {
            key_flipped.active = false;
        }
        anim_to_play = null;
    }

    public void Grab() {
        // Saved so that Return can put the key back where it was picked up.
        start_pos = transform.position;
        if( key_normal ) {
            key_normal.active = true;
        }
        // The key's own sprite hides while key_normal stands in for it during the drag.
        renderer.enabled = false;
    }

    public void StartFlipping() {
        start_flip = true;
        flip_timer = FLIP_TIMER;
    }

    public void Return() {
        transform.position = start_pos;
        renderer.enabled = true;
        if( key_normal ) {
            key_normal.active = false;
        }
        if( key_flipped ) {
            key_flipped.active = false;
        }
        start_flip = false;
        flipped = false;
    }

    public void CheckFlip() {
        if( start_flip ) {
            start_flip = false;
            // Each accepted request toggles the state, so two flips bring the key back to normal.
            flipped = !flipped;

            if( key_normal ) {
                key_normal.active = !flipped;
            }
            if( key_flipped ) {
                key_flipped.active = flipped;
            }
        }
    }

    public void Move(Vector3 old_pos, Vector3 new_pos) {
        // Move adds the input delta to the local position. For example, old (2,3) and new (2.5,2)
        // shift the key by (+0.5,-1). Z is forced to -10, and both key objects are kept at the
        // same spot.
        float inc_x = new_pos.x - old_pos.x;
        float inc_y = new_pos.y - old_pos.y;

        float nx = transform.localPosition.x + inc_x;
        float ny = transform.localPosition.y + inc_y;

        transform.localPosition = new Vector3(nx, ny, -10.0f);
        if( key_normal ) {
            key_normal.transform.localPosition = new Vector3(nx, ny, -10.0f);
        }
        if( key_flipped ) {
            key_flipped.transform.localPosition = new Vector3(nx, ny, -10.0f);
        }
    }

    public void PlayGoodAnim() {
        if( flipped ) {
            anim_to_play = good_anim_flipped;
        }
        else {
            anim_to_play = good_anim_normal;
        }
        // With no animation set for the current state the keys stay visible, and Update never
        // reaches EndAnim.
        if( anim_to_play != null ) {
            anim_to_play.gameObject.active = true;
            anim_to_play.PlayAnim(0, 0);
            if( key_normal ) {
                key_normal.active = false;
            }
            if( key_flipped ) {
                key_flipped.active = false;
            }
        }
        must_return = false;
    }

    public void PlayBadAnim() {
        if( flipped ) {
            anim_to_play = bad_anim_flipped;
        }
        else {
            anim_to_play = bad_anim_normal;
        }
        if( anim_to_play != null ) {
            anim_to_play.gameObject.active = true;
            anim_to_play.PlayAnim(0, 0);
            if( key_normal ) {
                key_normal.active = false;
            }
            if( key_flipped ) {
                key_flipped.active = false;
            }
        }
        must_return = true;
    }

    void InputTouch() {
        if( minigame != null ) {
            minigame.GrabKey(this);
        }
    }

	// Update is called once per frame
	void Update () {
        if( start_flip ) {
            flip_timer -= Time.deltaTime;
            if( flip_timer <= 0.0f ) {
                start_flip = false;
            }
        }
        if( anim_to_play != null ) {
            if( !anim_to_play.IsAnimating() ) {
                anim_to_play.gameObject.active = false;
                anim_to_play = null;
                if( minigame != null ) {
                    // Return runs before EndAnim, so the minigame is told the animation ended only
                    // after a rejected key is already back in place.
                    if( must_return ) {
                        Return();
                    }
                    minigame.EndAnim();
                }
            }
        }
	}

   
}
