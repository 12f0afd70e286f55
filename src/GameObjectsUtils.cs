/*
 * Static helpers that walk Transform hierarchies recursively to find, name, destroy, scale and
 * relayer objects, plus camera lookups by layer. MoveObject and InsideViewport both rely on
 * FindCamera to pick the camera that renders an object's layer before converting between screen
 * and world space.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectsUtils : MonoBehaviour {

    /// <summary>
    /// Searches depth-first: each child is checked, then its whole subtree, before the next
    /// sibling. So the first match in that order wins, and parent itself is never compared.
    /// </summary>
    public static Transform FindDeepChild( Transform parent, string child_name) {
        if ( parent == null ) {
            return null;
        }
        for ( int i = 0; i < parent.childCount; i++ ) {
            Transform child = parent.GetChild ( i );
            if ( child.name == child_name ) {
                return child;
            }
            Transform subchild = FindDeepChild ( child, child_name );
            if ( subchild != null ) {
                return subchild;
            }
        }
        return null;
    }

    /// <summary>
    /// Collects the object and its ancestors, then joins their names from the root down with #. So
    /// C under B under root A gives A#B#C.
    /// </summary>
    public static string CreateFullPath ( GameObject obj ) {
        string path = string.Empty;
        List<Transform> reverse_list = new List<Transform> ();
        Transform parent_trans = obj.transform;
        while ( parent_trans != null ) {
            reverse_list.Add ( parent_trans );
            parent_trans = parent_trans.parent;
        }
        for ( int i = reverse_list.Count-1; i >= 0; i-- ) {
            string name = reverse_list[i].name;
            path += name;
            if ( i > 0 ) {
              path += "#";
           }
        }
        return path;
    }
    /// <summary>
    /// Children are handled before the object itself is queued for destruction, and a null object
    /// is ignored.
    /// </summary>
    public static void DeepDestroy ( GameObject obj ) {
        if ( obj == null ) {
            return;
        }
        for ( int i = 0; i < obj.transform.GetChildCount (); i++ ) {
            Transform child = obj.transform.GetChild ( i );
            DeepDestroy ( child.gameObject );
        } 
        Destroy ( obj );
    }

    /// <summary>
    /// Multiplies local scales up to the root, where the null parent yields one. A (2,1,1) child
    /// under a (3,3,3) root gives (6,3,3).
    /// </summary>
    public static Vector3 GetScale ( Transform trans ) {
        if ( trans == null ) {
            return Vector3.one;
        }
        Vector3 ret = trans.localScale;
        Vector3 parentscale = GetScale ( trans.parent );
        ret = new Vector3 ( ret.x * parentscale.x, ret.y * parentscale.y, ret.z * parentscale.z );
        return ret;
    }

    public static void DeepSetLayer ( GameObject root, int layer ) {
        if ( root == null ) {
            return;
        }
        // A negative layer, such as the -1 that NameToLayer returns for an unknown name, leaves
        // the hierarchy unchanged.
        if ( layer < 0 ) {
            return;
        }
        root.layer = layer;
        for ( int i = 0; i < root.transform.GetChildCount (); i++ ) {
            Transform child = root.transform.GetChild ( i );
            DeepSetLayer ( child.gameObject, layer );
        }
    }

    public static void DeepChangeLayer ( GameObject root, int base_layer, int layer ) {
        if ( root == null ) {
            return;
        }
        if ( root.layer == base_layer ) {
            root.layer = layer;
        }
        for ( int i = 0; i < root.transform.GetChildCount (); i++ ) {
            Transform child = root.transform.GetChild ( i );
            DeepChangeLayer ( child.gameObject, base_layer, layer );
        }
    }

    /// <summary>
    /// Returns the first camera in the array whose culling mask includes the layer bit, or null if
    /// none does. For example, layer 8 tests mask bit 256.
    /// </summary>
    public static Camera FindCamera ( int layer ) {
        Camera[] cams = ( Camera[] )FindObjectsOfType(typeof ( Camera ));
        foreach ( Camera cam in cams ) {
            // check if it sees this layer
            int layer_val = 1 << layer;
            if (( cam.cullingMask & layer_val ) != 0) {
                return cam;
            }
        }
        return null;
    }

    public static void SetLayerForCamera ( Camera cam, string str_layer ) {
        if ( cam == null ) {
            return;
        }
        int layer = LayerMask.NameToLayer(str_layer);
        if ( layer < 0 ) {
            return;
        }
        // The mask is replaced, not extended, so the camera then renders only this layer.
        layer = ( 1 << layer );
        cam.cullingMask = layer;
    }

    /// <summary>
    /// Computes a position at the pointer but does not apply it. The pointer's x and y are
    /// converted to world space by the object's camera, then raised by 10, or by half the sprite
    /// height plus 5 (a height of 40 gives 25). Without a camera the current position is returned.
    /// </summary>
    public static Vector3 MoveObject ( GameObject obj ) {
        Vector3 pos = obj.transform.position;
        Vector3 pos_add = new Vector3 ( 0.0f, 10.0f, 0.0f );
        PackedSprite packed_sprite = obj.GetComponent<PackedSprite>();
        if ( packed_sprite != null ) {
            pos_add.y = ( packed_sprite.height / 2.0f ) +5;
        }
        Vector3 screen_pos = new Vector3 ( InputManager.position.x, InputManager.position.y, obj.transform.position.z );
        Camera cam = FindCamera ( obj.layer );
        if ( cam != null ) {
            Vector3 cam_pos = cam.ScreenToWorldPoint ( screen_pos );
            cam_pos = cam_pos + pos_add;
            pos = new Vector3 ( cam_pos.x, cam_pos.y, obj.transform.position.z );
        }
        return pos;
    }

    public static bool InsideViewport( GameObject g ) {
        var cam = FindCamera ( g.layer );
        if ( cam == null ) {
            return false;
        }
        {
            Vector3 pos = g.transform.position;
            // When a collider exists, its bounds center is tested instead of the pivot. The point
            // counts as inside when its screen coordinates lie within 0..Screen.width and
            // 0..Screen.height, edges included.
            if (g.collider)
            {
                pos = g.collider.bounds.center;
            }
            pos = cam.WorldToScreenPoint(pos);
            if ( pos.x < 0.0f ) { return false; }
            if ( pos.x > Screen.width) { return false; }
            if ( pos.y < 0.0f ) { return false; }
            if ( pos.y > Screen.height) { return false; }
            return true;
        }
    }
}
