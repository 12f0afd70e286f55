/*
 * Keys minigame whose start, update, close and skip hooks all do nothing.
 */
using UnityEngine;

public class JailKeysMinigame : Minigame {

    


    protected override void MinigameStart() {
    }

    protected override void MinigameUpdate() {

    }

    protected override void MinigameClose() {

    }

    protected override void MinigameSkip() {

    }
}
