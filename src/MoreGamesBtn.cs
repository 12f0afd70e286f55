/*
 * Button subclass whose tap action is empty, so pressing it does nothing.
 */
using UnityEngine;

public class MoreGamesBtn : Button {
	protected override void Action() {}
}
