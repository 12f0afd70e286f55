/*
 * Matches an item used on this collider against its entries and runs the matched entry's action,
 * optionally notifying a listener and consuming the item from the HUD.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ItemInteraction : MonoBehaviour
{
    public MonoItemInteraction[] items;
    public bool multiple_items;
    public MonoBehaviour items_listener;

    /// <summary>
    /// Returns the index of the first entry for the item id, or -1, which Action ignores.
    /// </summary>
    public int CheckInteraction(int index)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].item == index)
            {
                return i;
            }
        }

        return -1;
    }

    public void Action(int idx)
    {
        if (idx < 0 || idx >= items.Length)
            return;

        items[idx].action.Action();

        if (multiple_items)
        {
            items_listener.SendMessage("MultipleItems", items[idx].item);
        }

        // ItemUsage.Use is called only for non-dummy entries; the item leaves the HUD when it
        // returns true.
        if (!items[idx].dummy_usage && ItemUsage.Use(items[idx].item))
		{
			HudManager.RemoveItem(items[idx].item);
        }
    }

    public void ItemHover()
    {
        Cursors.Show(0,string.Empty,gameObject);
    }
	
	public void EndHover()
	{
		Cursors.Hide();
	}
}

[System.Serializable]
public class MonoItemInteraction
{
    public EventAction action;
    public bool dummy_usage;
    public int item = -1;
}
