/*
 * Starts HUD item scrolling when InputManager sends InputTouch here.
 */
using UnityEngine;

public class HudItemsScroll : MonoBehaviour
{
    void InputTouch()
    {
            HudManager.hud.BeginScroll();
    }
}
