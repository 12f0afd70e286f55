/*
 * Minigame subclass whose four overridden hooks are all empty, so it behaves like the base.
 */
using UnityEngine;

public class PillarsMinigame : Minigame {

	protected override void MinigameStart() {
	
	}

	protected override void MinigameUpdate() {

	}

	protected override void MinigameClose() {

	}

	protected override void MinigameSkip() {

	}

}
