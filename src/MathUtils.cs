/*
 * Stateless helpers for stepping values toward a target, linear interpolation and angles in
 * degrees.
 */
using UnityEngine;

public class MathUtils {

    /// <summary>
    /// Returns true while still moving. For pos 5, dest 10 and speed 2 it gives 7 and true; from
    /// pos 9 a step would overshoot, so it snaps to 10 and returns false.
    /// </summary>
    public static bool Move ( float pos, float dest, float speed, out float new_pos ) {
        if ( pos > dest ) {
            if ( pos - speed < dest ) {
                new_pos = dest;
                return false;
            }
            else {
                new_pos = pos - speed;
                return true;
            }
        }
        else {
            if ( pos + speed > dest ) {
                new_pos = dest;
                return false;
            }
            else {
                new_pos = pos + speed;
                return true;
            }
        }
    }

    public static bool Move ( Vector3 pos, Vector3 dest, float speed, out Vector3 new_pos ) {
        new_pos = Vector3.MoveTowards ( pos, dest, speed );
        return new_pos != dest;
    }

    /// <summary>
    /// Maps x onto the line through (x0,y0) and (x1,y1), also outside that range; with (0,0) and
    /// (10,100), x of 2.5 gives 25. Equal x0 and x1 return y0.
    /// </summary>
    public static float LinearScaling ( float x0, float y0, float x1, float y1, float x ) {
        if ( x1 == x0 ) {
            return y0;
        }
        return ((x-x0)*(y1-y0)/(x1-x0)) + y0;
    }

    /// <summary>
    /// Gives the angle from p1 to p2 in [0,360). For example, (1,-1) gets -45 from Atan2, which is
    /// shifted to 315. A zero vector gives 270.
    /// </summary>
    public static float Calc2DAngle(Vector2 p1, Vector2 p2) {
        Vector2 vec = p2 - p1;
        if ( vec.x == 0.0f ) {
            if ( vec.y > 0.0f ) {
                return 90.0f;
            }
            else {
                return 270.0f;
            }
        }
        float rt_angle = Mathf.Atan2(vec.y,vec.x);
        float angle = rt_angle*180.0f/Mathf.PI;
        if ( angle < 0.0f ) {
            angle += 360.0f;
        }
        return angle;
    }

    /// <summary>
    /// -30 becomes 330 and 720 becomes 0.
    /// </summary>
    public static float CorrectAngle(float angle) {
        float ret = angle;
        while ( ret < 0.0f ) {
            ret += 360.0f;
        }
        while ( ret >= 360.0f ) {
            ret -= 360.0f;
        }
        return ret;
    }
}
