using UnityEngine;

// RadioItems are sprites or widgets
// with a collider and an InputClick function 
// whose results are conditioned by another object, 
// the radio_group
//
public class RadioItem : MonoBehaviour 
{	
    [HideInInspector]
    public RadioGroup radio_group;

    void InputClick()
    {
        if(radio_group != null)
        {
            radio_group.Select(this);
        }
    }
}
