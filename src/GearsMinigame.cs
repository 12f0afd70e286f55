/*
 * Runs a gear puzzle in which gears are dragged or tapped onto placement slots, and drive rotation
 * spreads from a root through the gears that fit. MinigameStart gathers the placements, markers
 * and gears and links each one back to this minigame. MinigameUpdate acts on the current gear in
 * one of two modes: drag, where the gear follows input and is dropped where its collider centre
 * lies, or tap, where the gear pulses until a later touch picks a free slot. Any change to the
 * layout calls StopRotation and then CheckRotation, so only gears connected to the root spin. The
 * puzzle is finished when every gear sits on one of its own allowed placements.
 */
using UnityEngine;

public class GearsMinigame : Minigame {

    /// <summary>
    /// Filled in MinigameStart. A placement's hold_gear_idx is an index into gears, and -1 marks an
    /// empty slot.
    /// </summary>
    GearPlacement[] placements = new GearPlacement[0];
    PlaceGear[] place_gears = new PlaceGear[0];
    Gear[] gears = new Gear[0];
    /// <summary>
    /// The gear being dragged or tap-selected, or null when none is.
    /// </summary>
    Gear c_gear = null;
    /// <summary>
    /// True when c_gear was selected by a tap and is pulsing rather than being dragged.
    /// </summary>
    bool tap_mechanic = false;
    /// <summary>
    /// Set when input appears again after a tap, so the next release is treated as the drop.
    /// </summary>
    bool check_end_tap = false;
    public GearRotation rotation_root;

    protected override void MinigameStart() {

        // The true argument also returns inactive children, so gears hidden until ShowSmallGear or
        // ShowLargeGear are already in the arrays and their indices stay fixed.
        placements = GetComponentsInChildren<GearPlacement>(true);
        foreach( GearPlacement placement in placements ) {
            placement.minigame = this;
        }

        place_gears = GetComponentsInChildren<PlaceGear>(true);
        foreach( PlaceGear place_gear in place_gears ) {
                place_gear.minigame = this;
        }

        gears = GetComponentsInChildren<Gear>(true);
        foreach( Gear gear in gears ) {
            gear.minigame = this;
        }

        // Sets up the starting rotation from the root's own direction.
        CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
    }

    /// <summary>
    /// Turns off every rotator below the minigame but keeps the root on, so CheckRotation can
    /// rebuild the set of spinning gears from scratch.
    /// </summary>
    void StopRotation() {
        ConstantRotation[] crotations = GetComponentsInChildren<ConstantRotation>(true);
        foreach( ConstantRotation cr in crotations ) {
            cr.enabled = false;
        }
        rotation_root.GetComponent<ConstantRotation>().enabled = true;
    }

    /// <summary>
    /// Returns null for -1 or any index out of range, which lets callers treat that as an empty
    /// slot.
    /// </summary>
    Gear GetGear(int idx) {
        if( idx < 0 || idx >= gears.Length ) {
            return null;
        }
        return gears[idx];
    }

    int FindGearIdx(Gear gear) {
        for( int idx = 0; idx < gears.Length; ++idx ) {
            if( gear == gears[idx] ) {
                return idx;
            }
        }
        return -1;
    }

    /// <summary>
    /// Walks the neighbour graph depth-first, giving each neighbour the opposite direction to its
    /// parent. A left-turning root makes its neighbours turn right and theirs turn left.
    /// </summary>
    void CheckRotation(GearRotation rot, bool dir) {
        bool dir2 = !dir;
        foreach( RotationNeighbour rn in rot.neighbours ) {
            // A neighbour that is a placement turns only if it holds a gear whose type matches the
            // neighbour's gear_type. Otherwise the chain stops there.
            if( rn.rotation.placement ) {
                Gear g = GetGear(rn.rotation.placement.hold_gear_idx);
                if( g == null ) {
                    continue;
                }
                if( g.gear_type != rn.gear_type ) {
                    continue;
                }
                ConstantRotation cr = g.GetComponent<ConstantRotation>();
                cr.enabled = true;
                cr.dir_left = dir2;
                CheckRotation(rn.rotation, dir2);
            }
            else {
                ConstantRotation cr = rn.rotation.GetComponent<ConstantRotation>();
                cr.enabled = true;
                cr.dir_left = dir2;
                CheckRotation(rn.rotation, dir2);
            }
        }
    }

    protected override void MinigameUpdate() {
        
            // Idle state: on release, a gear whose pick_timer is still positive counts as tapped.
            // The timer is reset to -1 so the same tap is not taken twice.
            if( c_gear == null ) {
                if( InputManager.inputCount == 0 ) {
                    foreach( Gear gear in gears ) {
                        if( gear.pick_timer > 0.0f ) {
                            gear.pick_timer = -1.0f;
                            TapGear(gear);
                            return;
                        }
                    }
                }
            }
            else if( tap_mechanic ) {


                if( InputManager.inputCount == 0 ) {

                    // Tapping any gear while one is selected goes through TapGear, which only
                    // cancels the current selection.
                    foreach( Gear gear in gears ) {
                        if( gear.pick_timer > 0.0f ) {
                            gear.pick_timer = -1.0f;
                            TapGear(gear);
                            return;
                        }
                    }

                    if( check_end_tap ) {

                      // The drop lands on the first empty placement under the release position. If
                      // none is hit, the gear stays where it is and is just deselected.
                      foreach( GearPlacement placement in placements ) {                        
                          if( GetGear(placement.hold_gear_idx) != null ) {
                              continue;
                          }
                          if( InputManager.CheckTouch(InputManager.position, placement.collider ) )
                          {
                              c_gear.transform.localPosition = new Vector3(placement.transform.localPosition.x, placement.transform.localPosition.y, placement.transform.localPosition.z - 1.0f);
                              c_gear.placed = false;
                              // The gear counts as placed only if this slot is one of its own
                              // allowed placements.
                              foreach( GearPlacement plac2 in c_gear.placements ) {
                                  if( placement == plac2 ) {
                                      c_gear.placed = true;
                                      break;
                                  }
                              }
                              // Frees the slot the gear left and shows that slot's marker again,
                              // unless the minigame is skippable.
                              foreach ( GearPlacement plac3 in placements ) {
                                  if( GetGear(plac3.hold_gear_idx) == c_gear ) {
                                      plac3.hold_gear_idx = -1;
                                      if( !skippable ) {
                                          plac3.place_gear.gameObject.active = true;
                                      }
                                  }
                              }

                              placement.hold_gear_idx = FindGearIdx(c_gear);
                              if( !skippable ) {
                                  placement.place_gear.gameObject.active = false;
                              }

                              break;
                          }
                      }


                      // The tap selection ends whether or not a slot was hit.
                      check_end_tap = false;
                      tap_mechanic = false;
                      c_gear.StopScale();
                      c_gear = null;
                      // Finished only when every gear, including inactive ones, has placed set.
                      bool placed = true;
                      foreach( Gear gear in gears ) {
                          if( !gear.placed ) {
                              placed = false;
                              break;
                          }
                      }
                      if( placed ) {
                          finished = true;
                          // Only the tap path also makes the interstitial call and sets its
                          // follow-up flag.
                          galdevexAndroid.showInterstitial (galdevexAndroid.AdSposts.postMG_adSpot);
                          galdevexAndroid.needInterstiatialAfterAquisition = true;
                      }

                      StopRotation();
                      CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
                    }
                }
               
                else {
                    // Input is down again after the selecting tap, so the next release will
                    // resolve the drop.
                    check_end_tap = true;
                }

            }
            else if ( InputManager.inputCount == 0 ) {

                // Drag state after release: free_pl is the slot that held the gear before the
                // drag.
                bool placed = false;

                GearPlacement free_pl = null;

                foreach( GearPlacement placement in placements ) {
                    if( placement.hold_gear_idx == FindGearIdx(c_gear) ) {
                        free_pl = placement;
                        break;
                    }
                }

                foreach( GearPlacement placement in placements ) {
                    if( GetGear(placement.hold_gear_idx) != null ) {
                        continue;
                    }
                    Bounds bo = placement.collider.bounds;
                    // A slot accepts the gear when the slot's bounds contain the centre of the
                    // gear's collider.
                    if( bo.Contains(c_gear.collider.bounds.center ) ) {
                        c_gear.transform.localPosition = new Vector3(placement.transform.localPosition.x, placement.transform.localPosition.y, placement.transform.localPosition.z - 1.0f);

                        free_pl.hold_gear_idx = -1;
                        if( !skippable ) {
                            free_pl.place_gear.gameObject.active = true;
                        }
                        c_gear.placed = false;
                        foreach( GearPlacement plac2 in c_gear.placements ) {
                            if( placement == plac2 ) {
                                c_gear.placed = true;
                                break;
                            }
                        }

                        placement.hold_gear_idx = FindGearIdx(c_gear);
                        if( !skippable ) {
                            placement.place_gear.gameObject.active = false;
                        }
                        placed = true;

                        break;
                    }
                }
                if( !placed ) {
                    // With no empty slot under the gear, it snaps back to free_pl.
                    c_gear.transform.localPosition = new Vector3(free_pl.transform.localPosition.x, free_pl.transform.localPosition.y, free_pl.transform.localPosition.z - 1.0f);
                }
                else {
                    bool placed2 = true;
                    foreach( Gear gear in gears ) {
                        if( !gear.placed ) {
                            placed2 = false;
                            break;
                        }
                    }
                    if( placed2 ) {
                        finished = true;
                    }
                }
                
                c_gear = null;

                StopRotation();
                CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
            }
            else {
                // While input is held, the dragged gear follows it.
                c_gear.transform.position = GameObjectsUtils.MoveObject(c_gear.gameObject);
            }
    }

    /// <summary>
    /// Puts the first inactive small gear on the given slot, marks it placed if that slot is
    /// allowed for it, and refreshes both the finish state and the rotation. It does nothing if
    /// every small gear is already active.
    /// </summary>
    public void ShowSmallGear(GearPlacement placement) {
        foreach( Gear g in gears ) {
            if( g.gear_type == Gear.GearType.GearType_Small ) {
                if( !g.gameObject.active ) {
                    g.gameObject.active = true;
                    g.transform.position = new Vector3(placement.collider.bounds.center.x, placement.collider.bounds.center.y, placement.collider.bounds.center.z - 1.0f);
                    placement.hold_gear_idx = FindGearIdx(g);
                    g.placed = false;
                    foreach( GearPlacement plac2 in g.placements ) {
                        if( placement == plac2 ) {
                            g.placed = true;
                            break;
                        }
                    }

                    bool placed = true;
                    foreach( Gear g3 in gears ) {
                        if( !g3.placed ) {
                            placed = false;
                            break;
                        }
                    }
                    if( placed ) {
                        finished = true;
                    }

                    StopRotation();
                    CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Same as ShowSmallGear, but for large gears.
    /// </summary>
    public void ShowLargeGear(GearPlacement placement) {
        foreach( Gear g in gears ) {
            if( g.gear_type == Gear.GearType.GearType_Large ) {
                if( !g.gameObject.active ) {
                    g.gameObject.active = true;
                    g.transform.position = new Vector3(placement.collider.bounds.center.x, placement.collider.bounds.center.y, placement.collider.bounds.center.z - 1.0f);
                    placement.hold_gear_idx = FindGearIdx(g);
                    g.placed = false;
                    foreach( GearPlacement plac2 in g.placements ) {
                        if( placement == plac2 ) {
                            g.placed = true;
                            break;
                        }
                    }

                    bool placed = true;
                    foreach( Gear g3 in gears ) {
                        if( !g3.placed ) {
                            placed = false;
                            break;
                        }
                    }
                    if( placed ) {
                        finished = true;
                    }

                    StopRotation();
                    CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A drag cancels a tap selection and takes over, but it is ignored while another drag is
    /// running.
    /// </summary>
    public void DragGear(Gear gear) {
        if( c_gear != null ) {
            if( tap_mechanic ) {
                c_gear.StopScale();
                tap_mechanic = false;
                check_end_tap = false;

                StopRotation();
                CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
                c_gear = null;
            }
            else {
                return;
            }
        }
        c_gear = gear;


        StopRotation();
        CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
    }

    /// <summary>
    /// Tapping while a tap selection exists only cancels that selection, whichever gear is tapped.
    /// Otherwise the gear becomes selected and starts pulsing.
    /// </summary>
    public void TapGear(Gear gear) {
        if( c_gear != null && tap_mechanic ) {
            c_gear.StopScale();
            tap_mechanic = false;
            check_end_tap = false;
            c_gear = null;

            StopRotation();
            CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
            return;
        }
        c_gear = gear;
        tap_mechanic = true;
        check_end_tap = false;
        c_gear.StartScale();

        StopRotation();
        CheckRotation(rotation_root, rotation_root.GetComponent<ConstantRotation>().dir_left);
    }

    
}
