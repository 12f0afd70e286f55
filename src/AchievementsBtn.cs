/*
 * Button subclass whose tap action is empty, so pressing it does nothing.
 */
using UnityEngine;

public class AchievementsBtn : Button {
	protected override void Action() {}
}
