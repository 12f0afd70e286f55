/*
 * Minigame subclass that adds nothing to the base minigame behaviour.
 */
using UnityEngine;

public class MinigameBooks : Minigame {

}
