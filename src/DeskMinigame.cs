/*
 * Does nothing on start, update or close; skipping activates go1 and go2 and marks the minigame
 * finished.
 */
using UnityEngine;

public class DeskMinigame : Minigame
{
	public GameObject go1, go2;

	protected override void MinigameStart()
	{

	}

	protected override void MinigameUpdate()
	{

	}

	protected override void MinigameClose()
	{

	}

	protected override void MinigameSkip()
	{
		go1.gameObject.active = true;
		go2.gameObject.active = true;

		finished = true;
	}
}
