/*
 * Runs a plank puzzle in which planks are taken from a HUD strip and placed on board slots by
 * dragging or by tapping. MinigameStart links the scene planks, HUD planks and placements back to
 * this minigame and gives each scene plank its HUD plank. MinigameUpdate handles the idle,
 * tap-selected and dragging states. A plank that is not dropped on a free slot goes back to the
 * HUD. Each slot's hold_wood_idx tracks which plank it holds. The puzzle finishes when every plank
 * sits on its own single correct placement.
 */
using UnityEngine;

public class HouseMinigame : Minigame {


    public AudioClip place_sound;
    WoodPlankHUD[] hud_planks = new WoodPlankHUD[0];
    WoodPlankScene[] planks = new WoodPlankScene[0];
    WoodPlacement[] placements = new WoodPlacement[0];
    WoodPlankScene c_plank = null;
    bool tap_mechanic = false;
    bool check_end_tap = false;
    /// <summary>
    /// Actions applied by MultipleItems. action_placed marks which ones have already run and has
    /// eight entries.
    /// </summary>
    public EventAction[] items_actions = new EventAction[0];
    public bool[] action_placed = new bool[8]{false, false, false, false, false, false, false, false};

    protected override void MinigameStart() {

        planks = GetComponentsInChildren<WoodPlankScene>(true);
        foreach( WoodPlankScene plank in planks ) {
            plank.minigame = this;
        }

        hud_planks = GetComponentsInChildren<WoodPlankHUD>(true);
        foreach( WoodPlankHUD plank in hud_planks ) {
            plank.minigame = this;
            // Gives each scene plank a link back to its HUD plank, which Show and Revert use to
            // swap the two.
            plank.plank.hud_plank = plank;
        }

        placements = GetComponentsInChildren<WoodPlacement>(true);
        foreach( WoodPlacement placement in placements ) {
            placement.minigame = this;
        }
    }

    WoodPlankScene GetPlank(int idx) {
        if( idx < 0 || idx >= planks.Length ) {
            return null;
        }
        return planks[idx];
    }

    int FindPlankIdx(WoodPlankScene plank) {
        for( int idx = 0; idx < planks.Length; ++idx ) {
            if( plank == planks[idx] ) {
                return idx;
            }
        }
        return -1;
    }

    protected override void MinigameUpdate() {

        // Idle state: on release, a plank whose pick_timer is still positive counts as a tap and
        // gets selected.
        if( c_plank == null ) {
            if( InputManager.inputCount == 0 ) {
                foreach( WoodPlankScene plank in planks ) {
                    if( plank.pick_timer > 0.0f ) {
                        plank.pick_timer = -1.0f;
                        TapPlank(plank, false);
                        return;
                    }
                }
            }
        }
        else if( tap_mechanic ) {


            if( InputManager.inputCount == 0 ) {

                // Tapping any plank while one is selected goes to TapPlank with true, which sends
                // the selected plank back to the HUD.
                foreach( WoodPlankScene plank in planks ) {
                    if( plank.pick_timer > 0.0f ) {
                        plank.pick_timer = -1.0f;
                        TapPlank(plank, true);
                        return;
                    }
                }

                if( check_end_tap ) {

                    bool placed = false;




                    foreach( WoodPlacement placement in placements ) {
                        WoodPlankScene still_holded_plank = GetPlank(placement.hold_wood_idx);

                        // Slot under the release point: if it already holds this plank, the plank
                        // simply stays; if it holds another plank, it is skipped; if it is empty,
                        // the plank moves there.
                        if( InputManager.CheckTouch(InputManager.position, placement.collider ) ) {

                            if( still_holded_plank == c_plank ) {
                                placed = true;
                                break;
                            }

                            if( still_holded_plank != null ) {
                                continue;
                            }

                            c_plank.transform.localPosition = new Vector3(placement.transform.localPosition.x, placement.transform.localPosition.y, placement.transform.localPosition.z - 1.0f);
                            // Each plank has exactly one correct placement, and any other slot
                            // leaves placed false.
                            if( placement == c_plank.placement ) {
                                c_plank.placed = true;
                            }
                            else {
                                c_plank.placed = false;
                            }
                            c_plank.is_active = true;
                            AudioManager.PlayClip(place_sound, GameSound.SoundType.SoundType_FX, false);

                            // Clears any other slot that still points at this plank, so a plank is
                            // recorded in at most one slot.
                            foreach( WoodPlacement placement2 in placements ) {
                                if( GetPlank(placement2.hold_wood_idx) == c_plank ) {
                                    placement2.hold_wood_idx = -1;
                                }
                            }
                                
                            placement.hold_wood_idx = FindPlankIdx(c_plank);

                            placed = true;

                            break;
                        }
                    }

                    check_end_tap = false;
                    tap_mechanic = false;
                    // Resets the collider Z size that was set to 100 on selection. Revert(!placed)
                    // sends the plank back to the HUD when no slot was hit.
                    CollidersUtils.NewSizeZ(c_plank.gameObject, 0.0f);
                    c_plank.Revert(!placed);
                    if( !placed ) {
                        foreach( WoodPlacement placement2 in placements ) {
                            if( GetPlank(placement2.hold_wood_idx) == c_plank ) {
                                placement2.hold_wood_idx = -1;
                            }
                        }
                    }
                    c_plank = null;
                    bool placed2 = true;
                    foreach( WoodPlankScene plank in planks ) {
                        if( !plank.placed ) {
                            placed2 = false;
                            break;
                        }
                    }
                    // Only the tap path also makes the interstitial call and sets its follow-up
                    // flag.
                    if( placed2 ) {
                        finished = true;
                        galdevexAndroid.showInterstitial (galdevexAndroid.AdSposts.postMG_adSpot);
                        galdevexAndroid.needInterstiatialAfterAquisition = true;
                    }
                }

                
            }
            
            else {
                // Input is down again after the selecting tap, so the next release resolves the
                // drop.
                check_end_tap = true;
            }
            
        }
        else {
            if ( InputManager.inputCount == 0 ) {

                bool placed = false;

                WoodPlacement free_pl = null;

                // DragPlank already cleared every slot holding this plank, so free_pl is normally
                // null here, which the null check below covers.
                foreach( WoodPlacement placement in placements ) {
                    if( placement.hold_wood_idx == FindPlankIdx(c_plank) ) {
                        free_pl = placement;
                        break;
                    }
                }

                foreach( WoodPlacement placement in placements ) {
                    if( GetPlank(placement.hold_wood_idx) != null ) {
                        continue;
                    }
                    // The test here is the reverse of the gear puzzle: the plank's bounds must
                    // contain the slot's centre.
                    Bounds bo = c_plank.collider.bounds;
                    if( bo.Contains(placement.collider.bounds.center ) ) {
                        c_plank.transform.localPosition = new Vector3(placement.transform.localPosition.x, placement.transform.localPosition.y, placement.transform.localPosition.z - 1.0f);

                        if( free_pl != null ) {
                            free_pl.hold_wood_idx = -1;
                        }

                        if( placement == c_plank.placement ) {
                            c_plank.placed = true;
                        }
                        else {
                            c_plank.placed = false;
                        }
                        c_plank.is_active = true;

                        placement.hold_wood_idx = FindPlankIdx(c_plank);


                        placed = true;

                        AudioManager.PlayClip(place_sound, GameSound.SoundType.SoundType_FX, false);
                        break;
                    }
                }
                
                if( !placed ) {
                    // A plank dropped away from any free slot goes back to the HUD and is removed
                    // from every slot.
                    c_plank.gameObject.active = false;
                    c_plank.hud_plank.gameObject.active = true;

                    foreach( WoodPlacement placement in placements ) {
                        if( GetPlank(placement.hold_wood_idx) == c_plank ) {
                            placement.hold_wood_idx = -1;
                        }
                    }
                }
                else {
                    bool placed2 = true;
                    foreach( WoodPlankScene plank in planks ) {
                        if( !plank.placed ) {
                            placed2 = false;
                            break;
                        }
                    }
                    if( placed2 ) {
                        finished = true;
                    }
                }
                CollidersUtils.NewSizeZ(c_plank.gameObject, 0.0f);
                c_plank = null;
            }
            else {
                Vector3 newpos = GameObjectsUtils.MoveObject(c_plank.gameObject);
                // Z is forced to -150 so the dragged plank draws in front of the board.
                newpos.z = -150.0f;
                c_plank.transform.position = newpos;
            }
        } 
    }

    protected override void MinigameClose() {

    }

    protected override void MinigameSkip() {

    }

    /// <summary>
    /// A drag cancels a tap selection by sending that plank back to the HUD, but it is ignored
    /// while another drag is running. Clearing the plank's slots up front is why a drag that misses
    /// returns the plank to the HUD rather than to its old slot.
    /// </summary>
    public void DragPlank(WoodPlankScene plank) {
        if( c_plank != null ) {
            if( tap_mechanic ) {
                c_plank.Revert(true);
                tap_mechanic = false;
                check_end_tap = false;
                CollidersUtils.NewSizeZ(c_plank.gameObject, 0.0f);
                c_plank = null;
            }
            else {
                return;
            }
        }
        c_plank = plank;
        CollidersUtils.NewSizeZ(c_plank.gameObject, 100.0f);
        c_plank.Show();
        foreach( WoodPlacement placement in placements ) {
            if( GetPlank(placement.hold_wood_idx) == c_plank ) {
                placement.hold_wood_idx = -1;
            }
        }
    }

    /// <summary>
    /// If a tap selection exists it is cancelled, and ret decides whether the plank returns to the
    /// HUD. Otherwise the plank is shown and starts pulsing. From the idle state ret is never used.
    /// </summary>
    public void TapPlank(WoodPlankScene plank, bool ret) {
        if( c_plank != null && tap_mechanic ) {
            c_plank.Revert(ret);
            
            tap_mechanic = false;

            check_end_tap = false;
            CollidersUtils.NewSizeZ(c_plank.gameObject, 0.0f);

            c_plank = null;
            return;
        }
        c_plank = plank;
        tap_mechanic = true;
        check_end_tap = false;
        CollidersUtils.NewSizeZ(c_plank.gameObject, 100.0f);
        c_plank.Show();
        c_plank.StartScale();
    }

    /// <summary>
    /// Runs one pending action per held item, up to the HUD item quantity. For example, with a
    /// quantity of 2 and only action 0 already placed, actions 1 and 2 run and two items are
    /// removed.
    /// </summary>
    void MultipleItems(int idx) {
        int count = HudManager.hud.GetItemQuantity(idx);
        int cont = 0;
        while( cont < count ) {
            for( int i = 0; i < items_actions.Length; i++ ) {
                if( action_placed [i] )
                    continue;
                cont++;
                action_placed [i] = true;
                items_actions [i].Action ();
                HudManager.hud.removeHudItem (idx);
                if( cont >= count )
                    break;     
            }
        }
    }

}
