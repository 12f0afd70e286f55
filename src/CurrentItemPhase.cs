/// <summary>
/// Drag phase of the HUD item held by the finger. none comes first, so a new Hud starts with no
/// drag.
/// </summary>
public enum CurrentItemPhase
{
	none,
	Begin,
	Move,
	End
}
