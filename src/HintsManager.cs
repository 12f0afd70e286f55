using UnityEngine;

/// <summary>
/// Shows one hint at a time: the Hint prefab over an object still to find in the open
/// hidden-object scene, or else over a hotspot that can be used now. The hint sits on the layer
/// given to SetLayer ("Zoom" while a hidden-object scene is open), and goes away after
/// HINT_TIME, when its target is gone, or on HideHint.
/// </summary>
public class HintsManager : MonoBehaviour
{
	const float HINT_TIME = 3f;

	public static bool is_enabled = true;

	static string layer = "Default";
	static Object hint_res = null;
	static GameObject hint = null;

	GameObject target;
	float timer;

	/// <summary>
	/// False when hints are off or nothing is left to point at, so no hint is spent.
	/// </summary>
	public static bool ShowHint()
	{
		if (!is_enabled)
			return false;
		HiddenObject ho = HiddenObject.hidden_object;
		GameObject go = (ho != null) ? FindItem(ho) : FindHotspot();
		if (go == null)
			return false;
		if (hint_res == null)
			hint_res = IOUtils.LoadResource("Hint");
		if (hint_res == null)
			return false;
		HideHint();
		hint = (GameObject)Instantiate(hint_res);
		hint.name = "Hint";
		Vector3 pos = (go.collider != null) ? go.collider.bounds.center : go.transform.position;
		hint.transform.position = new Vector3(pos.x, pos.y, go.transform.position.z - 1);
		GameObjectsUtils.DeepSetLayer(hint, LayerMask.NameToLayer(layer));
		HintsManager hm = hint.AddComponent<HintsManager>();
		hm.target = go;
		if (ho != null)
			ho.hidden_objects[ho.current_play_count].used_hint = true;
		Debug.Log("hint on " + go.name);
		return true;
	}

	/// <summary>
	/// The same objects FindObject accepts: the top group of each of the first four stacks.
	/// </summary>
	static GameObject FindItem(HiddenObject ho)
	{
		int imax = Mathf.Min(4, ho.current_items.Count);
		for (int i = 0; i < imax; i++)
		{
			if (ho.current_items[i].items.Count == 0 || ho.current_items[i].items[0].found)
				continue;
			foreach (GameObject go in ho.current_items[i].items[0].ho_group)
			{
				if (go != null && go.active && go.GetComponent<ItemHiddenObject>() != null)
					return go;
			}
		}
		return null;
	}

	static GameObject FindHotspot()
	{
		TapInteraction[] taps = (TapInteraction[])FindObjectsOfType(typeof(TapInteraction));
		foreach (TapInteraction tap in taps)
		{
			if (tap.collider.enabled && (tap.condition == null || tap.condition.Triggered()))
				return tap.gameObject;
		}
		return null;
	}

	public static void HideHint()
	{
		if (hint != null)
			Destroy(hint);
		hint = null;
	}

	public static void SetLayer(string new_layer)
	{
		layer = new_layer;
		if (hint != null)
			GameObjectsUtils.DeepSetLayer(hint, LayerMask.NameToLayer(layer));
	}

	void Update()
	{
		timer += Time.deltaTime;
		// FoundEffect switches a found object off.
		if (timer >= HINT_TIME || target == null || !target.active)
		{
			if (hint == gameObject)
				hint = null;
			Destroy(gameObject);
		}
	}
}
