/*
 * Drags an object to the pointer, keeping a grab offset that is computed once and shared by all
 * calls. The first MoveObject after load or after ResetParams derives the offset from the sprite
 * size and any box collider, and sets the sprite's z offset. Later calls reuse that offset, so
 * ResetParams must run before dragging a different object.
 */
using UnityEngine;

public class PhysicsUtils {

    static Vector3 offsetObject = Vector3.zero;
    static bool initialized = false;
    static PackedSprite lastSprite = null;

    private const float OFFSET_WIDTH = 3.0f;
    private const float OFFSET_HEIGHT = 1.5f;
    private const float DEFAULT_OFFSET_Z = 25.0f;

    public static void MoveObject (PackedSprite sprite) {
        MoveObject(sprite.gameObject, DEFAULT_OFFSET_Z);
    }
    public static void MoveObject (PackedSprite sprite, float zOffset) {
        MoveObject(sprite.gameObject, zOffset);
    }

    public static void MoveObject ( GameObject gObject ) {
        MoveObject(gObject, DEFAULT_OFFSET_Z);
    }

    public static void MoveObject ( GameObject gObject, float zOffset ) {
        if (!initialized) {
            // With no collider, a 60x30 sprite gives an offset of (20,-20,0), which places the
            // object 20 units left of and 20 above the pointer. With a sphere collider the
            // previous offset is kept.
            if (gObject.GetComponent<BoxCollider>()) {
                BoxCollider bound_coll = gObject.GetComponent<BoxCollider>();
                PackedSprite sprite = gObject.GetComponent<PackedSprite>();
                offsetObject = new Vector3(bound_coll.center.x*gObject.transform.lossyScale.x + sprite.width/OFFSET_WIDTH,
                                           bound_coll.center.y*gObject.transform.lossyScale.y - sprite.height/OFFSET_HEIGHT,
                                           0.0f);
            }
            else if (!gObject.GetComponent<SphereCollider>()) {
                PackedSprite sprite = gObject.GetComponent<PackedSprite>();
                offsetObject = new Vector3(sprite.width/OFFSET_WIDTH,
                                           sprite.height/-OFFSET_HEIGHT,
                                           0.0f);
            }
            // Requires a PackedSprite on the object; lastSprite remembers it so ResetParams can
            // clear its z offset.
            lastSprite = gObject.GetComponent<PackedSprite>();
            lastSprite.SetOffset(new Vector3(0.0f, 0.0f, zOffset));
            initialized = true;
        }
        Camera cam = GameObjectsUtils.FindCamera ( gObject.layer );
        if ( cam != null ) {
            Vector3 screen_pos = (Vector3)InputManager.position;
            Vector3 cam_pos = cam.ScreenToWorldPoint ( screen_pos );
            cam_pos -= offsetObject;
            // Only x and y follow the pointer; z stays the object's own.
            gObject.transform.position = new Vector3 ( cam_pos.x, cam_pos.y, gObject.transform.position.z );
        }
    }

    public static void ResetParams() {
        offsetObject = Vector3.zero;
        initialized = false;
        if (lastSprite != null) {
            lastSprite.SetOffset(Vector3.zero);
            lastSprite = null;
        }
    }
}
