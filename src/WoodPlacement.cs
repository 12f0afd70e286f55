/*
 * Board slot for a plank, with the index of the plank it holds.
 */
using UnityEngine;

public class WoodPlacement : MonoBehaviour {

    [HideInInspector]
    public HouseMinigame minigame;

    /// <summary>
    /// Index into HouseMinigame's plank array, or -1 when the slot is empty.
    /// </summary>
    public int hold_wood_idx = -1;
}
