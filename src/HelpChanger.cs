/*
 * Applies a help message index to a zoom window once at Start: a negative index hides the ZoomHelp
 * sprite, a non-negative one shows it and may open the help. The object then deactivates itself.
 */
using UnityEngine;

public class HelpChanger : MonoBehaviour {

    public ZoomWindow zoom;
    public int msg_idx;

	// Use this for initialization
	void Start () {
        if( zoom != null ) {
            zoom.help_idx = msg_idx;

            ZoomHelp zh = zoom.GetComponentInChildren<ZoomHelp>();
            if( zh != null ) {
                if( msg_idx < 0 ) {
                    zh.renderer.enabled = false;
                }
                else {
                    zh.renderer.enabled = true;
                    if( zoom.auto_help ) {
                        zoom.ShowHelp();
                    }
                }
            }
        }
        // Deactivating the object right away means this setup runs only once.
        gameObject.active = false;
	}
	
}
