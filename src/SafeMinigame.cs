/*
 * Minigame subclass adding nothing to the base minigame behaviour.
 */
using UnityEngine;

public class SafeMinigame : Minigame {

}
