/*
 * Marker on a gear slot. Its two handlers ask GearsMinigame to fill that slot with an unused small
 * or large gear, then hide the marker.
 */
using UnityEngine;

public class PlaceGear : MonoBehaviour {


    [HideInInspector]
    public GearsMinigame minigame;
    public GearPlacement placement;

    void PlaceSmallGear() {
        minigame.ShowSmallGear(placement);
        gameObject.active = false;
    }
    
    void PlaceLargeGear() {
        minigame.ShowLargeGear(placement);
        gameObject.active = false;
    }



}
