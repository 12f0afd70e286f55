/// <summary>
/// HUD item ids, the id column of Hud._items and of the "# hud_items" texts section.
/// </summary>
public class HudItem
{
	public const int COPPER_ORE = 2;
}
