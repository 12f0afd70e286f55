/*
 * Shows one item of a list as selected: enabling the group links every item back to it and selects
 * the first, and Select shows the given item and hides the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadioGroup : MonoBehaviour 
{
    public List<RadioItem> radio_items =  new List<RadioItem>();
    
    /// <summary>
    /// Stays -1 until an item in the list is selected.
    /// </summary>
    int selection = -1;
    
    void OnEnable()
    {
        Refresh();
    }
    
    void Refresh()
    {
        foreach(RadioItem r in radio_items)
        {
            r.radio_group = this;
        }
        if(radio_items.Count > 0)
        {
            Select(radio_items[0]);
        }
    }
    
    public void Select(RadioItem r)
    {
        for(int i = 0; i < radio_items.Count; i++)
        {
            if(radio_items[i] == r)
            {
                if(radio_items[i].renderer)
                {
                    radio_items[i].renderer.enabled = true;
                }
                radio_items[i].gameObject.SetActiveRecursively(true);
                selection = i;
            }else
            {
                if(radio_items[i].renderer)
                {
                    radio_items[i].renderer.enabled = false;
                }
                radio_items[i].gameObject.SetActiveRecursively(false);
                // Children stay inactive but the root is reactivated, so the item's own components
                // keep running.
                radio_items[i].gameObject.active = true;
            }
        }
    }
    
    public int Selected()
    {
        return selection;
    }
}
