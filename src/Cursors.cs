using UnityEngine;

/// <summary>
/// The hover cursor: one label kept across scene loads on the Cursors layer. Show puts it over
/// the target with its text, Hide takes it away. Callers check is_enabled and mode_items.
/// </summary>
public class Cursors
{
	public static bool is_enabled = true;
	public static bool mode_items = false;

	static GameObject label;
	static TextMesh text_mesh;

	public static void Init()
	{
		if (label != null) return;
		label = new GameObject("Cursor");
		label.AddComponent(typeof(MeshRenderer));
		text_mesh = (TextMesh)label.AddComponent(typeof(TextMesh));
		int layer = LayerMask.NameToLayer("Cursors");
		if (layer >= 0) label.layer = layer;
		GameObject.DontDestroyOnLoad(label);
		label.active = false;
	}

	public static void Show(int cursor_idx, string text, GameObject target)
	{
		if (label == null || target == null) return;
		// The target's screen point, seen by the camera of the cursor layer.
		Vector3 pos = target.transform.position;
		Camera from = GameObjectsUtils.FindCamera(target.layer);
		Camera to = GameObjectsUtils.FindCamera(label.layer);
		if (from != null && to != null) {
			pos = to.ScreenToWorldPoint(from.WorldToScreenPoint(pos));
		}
		label.transform.position = pos;
		text_mesh.text = text;
		label.active = true;
	}

	public static void Hide()
	{
		if (label == null) return;
		label.active = false;
	}
}
