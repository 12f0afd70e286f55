/*
 * Loads the AnimInteract prefab once in Init, clones it on Create (null until loaded), and
 * deactivates each clone whose parent goes inactive.
 */
using UnityEngine;

public class AnimInteract : MonoBehaviour {

	static Object res = null;
	
	public static void Init()
	{
		if (res==null)
		{
			res = IOUtils.LoadResource("AnimInteract");
		}
	}
	
	public static GameObject Create() {
		if (res==null) return null;
		GameObject go = (GameObject)GameObject.Instantiate(res);
		return go;
	}
	
	void Update () {
		if (transform.parent!=null && !transform.parent.gameObject.active)
		{
			gameObject.active = false;
		}
	}
}
