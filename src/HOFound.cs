/*
 * Spawns the HO_Found prefab at a screen point and plays its clip; Create does nothing until Init
 * has loaded the resource.
 */
using UnityEngine;

public class HOFound : MonoBehaviour 
{
	public AudioClip clip;
	
	static Object res = null;
	
	public static void Init() 
	{
		if (res == null) {
			res = IOUtils.LoadResource("HO_Found");
		}
	}

	public static void Create(Vector3 scr_pos)
	{
		if (res != null) {
			GameObject obj = Instantiate(res) as GameObject;
			Camera cam = GameObjectsUtils.FindCamera(obj.layer);
			if (cam != null) {
				// Maps the point back to world space through the camera for the new object's
				// layer.
				scr_pos = cam.ScreenToWorldPoint (scr_pos);
			}
			obj.transform.position = scr_pos;
			
			AudioManager.PlayClip(obj.GetComponent<HOFound>().clip, GameSound.SoundType.SoundType_FX, false);
		}
	}
}
