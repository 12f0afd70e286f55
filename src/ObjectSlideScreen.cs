using UnityEngine;
using System.Collections.Generic;

// scrolls multiple sprites in a single row, and keeps an offscreen clone
// at the beginning
public class ObjectSlideScreen : MonoBehaviour
{
    public List<GameObject> objects = new List<GameObject>();
    public float speed = 10.0f;
    float start_pos;
    GameObject clone;
    
    void Start()
    {
        // start_pos becomes minus the summed widths, so the clone begins one full row to the left;
        // widths 100 and 50 give about -149.9998.
        start_pos = 0.0f;
        if(objects.Count > 0) {
            // gets the last object e uses it's clone with an offset of the width
            // to connect linearly
            GameObject last = objects[objects.Count-1];
            if(last != null) {
                clone = (GameObject)Instantiate(last);
                // Sharing the parent keeps the clone in the same local space as the row.
                clone.transform.parent = last.transform.parent;                
                foreach(GameObject g in objects) {
                    PackedSprite ps = g.GetComponent<PackedSprite>();
                    if(ps != null) {
                        float offset = ps.width;
                        // this is due to a rounding error in unity
                        // occuring with big clones
                        // (and 0.0000001 is too small).
                        // This change should not impact on the view in any way because
                        // if 0.0001 is perceivable we should not use slidescreen objects
                        // at all but larger ones. 
                        offset -= 0.0001f;
                        start_pos -= offset;
                    }
                }
                clone.transform.localPosition = new Vector3(start_pos, last.transform.localPosition.y, last.transform.localPosition.z);
            }
        }
    }
    
    void Update()
    {
        if(clone != null) {
            Vector3 curr_pos = clone.transform.localPosition;
            curr_pos.x = curr_pos.x + speed * Time.deltaTime;
            // Once the clone reaches x = 0 it jumps back a full row, which makes the scroll loop.
            if(curr_pos.x >= 0.0f) {
                curr_pos.x = start_pos;
            }
            
            clone.transform.localPosition = curr_pos;                       
            PackedSprite ps = clone.GetComponent<PackedSprite>();
            if(ps != null) {
                // this is the second rounding error
                // to compensate for this, the clone overlaps the next object by
                // 0.1f units
                curr_pos.x = curr_pos.x + ps.width - 0.1f;
                
            }
            // The objects are laid out left to right after the clone each frame, and their z is
            // kept.
            foreach(GameObject g in objects) {
                g.transform.localPosition = new Vector3(curr_pos.x, curr_pos.y, g.transform.localPosition.z);
                PackedSprite csp = g.GetComponent<PackedSprite>();
                if(csp != null) {
                    curr_pos.x = curr_pos.x + csp.width - 0.0001f;
                }
            }
        }
    }
}
