/*
 * Wraps PlayerPrefs with logging switched by the static debug flag, and loads Resources assets
 * through a chain of path fallbacks.
 */
using UnityEngine;
using System;

public class IOUtils : MonoBehaviour {

    public static bool debug = true;

    public static void Store(string key, float val) {
        if ( debug ) {
            Debug.LogWarning ( "storing key "+key+" with value "+val );
        }
        PlayerPrefs.SetFloat ( key, val );
    }

    /// <summary>
    /// Unlike the float and string overloads, this one never logs.
    /// </summary>
    public static void Store(string key, int val) {
        PlayerPrefs.SetInt ( key, val );
    }

    public static void Store(string key, string val) {
        if ( debug ) {
            Debug.LogWarning ( "storing key "+key+" with value "+val );
        }
        PlayerPrefs.SetString ( key, val );
    }

    /// <summary>
    /// A missing key yields the PlayerPrefs default, here 0; ReadFloat and ReadString likewise
    /// return their type's default.
    /// </summary>
    public static int ReadInt(string key) {
        int res = PlayerPrefs.GetInt(key);
        if ( debug ) {
            Debug.Log ( key+" has value "+res );
        }
        return res;
    }

    public static float ReadFloat(string key) {
        float res = PlayerPrefs.GetFloat(key);
        if ( debug ) {
            Debug.Log ( key+" has value "+res );
        }
        return res;
    }

    public static string ReadString(string key) {
        string res = PlayerPrefs.GetString(key);
        if ( debug ) {
            Debug.Log ( key+" has value "+res );
        }
        return res;
    }

    public static void Delete(string key) {
        if ( debug ) {
            Debug.Log ( "delete key "+key );
        }
        // Checking HasKey first makes deleting an absent key do nothing apart from the log line.
        if ( PlayerPrefs.HasKey (key) ) {
            PlayerPrefs.DeleteKey ( key );
        }
    }

    /// <summary>
    /// Unlike the Read methods, this reports absence instead of returning a default value.
    /// </summary>
    public static bool Exists(string key) {
        if ( PlayerPrefs.HasKey ( key ) ) {
            if ( debug ) {
                Debug.Log ( "found key "+key );
            }
            return true;
        }
        if ( debug ) {
            Debug.Log ( "key "+key+" not found" );
        }
        return false;
    }

    /// <summary>
    /// Tries four paths in order and returns the first asset found, otherwise null. Because width
    /// and height are overwritten with 1024 and 768, a res_name of menu is looked up as
    /// EN_1024x768/menu, then 1024x768/menu twice, then menu at the Resources root.
    /// </summary>
    public static UnityEngine.Object LoadResource ( string res_name ) {
        string resolution = string.Empty;
        UnityEngine.Object obj = null;
        int width = Screen.width;
        int height = Screen.height;
        width = 1024;
        height = 768;
        resolution = "EN_" + width.ToString () + "x" + height.ToString () +"/"+ res_name;
        obj = Resources.Load ( resolution );
        if ( obj != null ) {
            Debug.Log ( "Loading default localized resource "+ resolution );
            return obj;
        }
        resolution = width.ToString () + "x" + height.ToString () +"/"+ res_name;
        obj = Resources.Load ( resolution );
        if ( obj != null ) {
            Debug.Log ( "Loading unlocalized resource "+ resolution );
            return obj;
        }
        resolution = "1024" + "x" + "768" +"/"+ res_name;
        obj = Resources.Load ( resolution );
        if ( obj != null ) {
            Debug.Log ( "Loading default resolution resource "+ resolution );
            return obj;
        }
        obj = Resources.Load ( res_name );
        if ( obj != null ) {
            Debug.Log ( "Loading default resource "+ res_name );
            return obj;
        }
        Debug.Log ( "Resource " + res_name + " not found" );
        return null;
    }
}
