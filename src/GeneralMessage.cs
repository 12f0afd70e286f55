/*
 * Shows a popup prefab with a given text, disabling colliders while it is up, and on a click
 * destroys it, re-enables colliders and sends a stored method name to a stored script. Init must
 * load the prefab first or Show returns null; the callback sits in static fields, so a second Show
 * replaces the first one's.
 */
using UnityEngine;

public class GeneralMessage : MonoBehaviour 
{
	static Object res;
	static MonoBehaviour close_script;
	static string close_function = string.Empty;
	public TextMesh text_mesh;
	
	public static void Init()
	{
		if(res == null)
		{
			res = IOUtils.LoadResource("Popup");
		}
	}
	
	public static GameObject Show(string text, MonoBehaviour script, string function)
	{
		// the popup resource was not loaded, just return
		if(res == null)
		{
			return null;
		}
		
		CollidersUtils.UnignoreItems();
		CollidersUtils.StackCollidersDisable();
		GameObject go = (GameObject)Instantiate(res);		
		GeneralMessage m = go.GetComponent<GeneralMessage>();
		// the text mesh of the prefab could be null
		if(m.text_mesh != null) {
			m.text_mesh.text = text;
		}	
	    close_script = script;
	    close_function = function;
		return go;
	}
	
	void InputClick()
	{
		Close();
	}

	public void Close()
	{		
		GameObjectsUtils.DeepDestroy(gameObject);
		CollidersUtils.StackCollidersEnable();
		
		if(close_script != null)
		{
			close_script.SendMessage(close_function);

			close_script = null;
			close_function = string.Empty;
		}
	}
}
