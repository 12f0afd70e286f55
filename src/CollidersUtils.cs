using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches the scene's colliders off while a popup is up. StackCollidersDisable turns off every
/// enabled collider of the active objects, except the ignored ones, and pushes them as one frame;
/// StackCollidersEnable pops the last frame and turns its colliders on again. StoreStack marks
/// the current depth as the base of a window, so IsDisabled only tells about popups opened above it.
/// </summary>
public class CollidersUtils
{
	static List<List<Collider>> stack = new List<List<Collider>>();
	static List<Collider> ignore_colliders = new List<Collider>();
	static List<GameObject> ignore_trees = new List<GameObject>();
	static int stored = 0;

	public static Bounds CreateBounds(Vector3 min, Vector3 max)
	{
		Vector3 lo = new Vector3(Mathf.Min(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Min(min.z, max.z));
		Vector3 hi = new Vector3(Mathf.Max(min.x, max.x), Mathf.Max(min.y, max.y), Mathf.Max(min.z, max.z));
		return new Bounds((lo + hi) * 0.5f, hi - lo);
	}

	public static void AddIgnoreCollider(Collider c)
	{
		if (c != null) ignore_colliders.Add(c);
	}

	public static void AddIgnoreTree(GameObject root)
	{
		if (root != null) ignore_trees.Add(root);
	}

	public static void UnignoreItems()
	{
		ignore_colliders.Clear();
		ignore_trees.Clear();
	}

	static bool IsIgnored(Collider c)
	{
		if (ignore_colliders.Contains(c)) return true;
		for (Transform t = c.transform; t != null; t = t.parent) {
			if (ignore_trees.Contains(t.gameObject)) return true;
		}
		return false;
	}

	/// <summary>
	/// A frame whose colliders were all destroyed (its scene was unloaded) is dropped.
	/// </summary>
	static void Prune()
	{
		stack.RemoveAll(frame => frame.Count > 0 && frame.TrueForAll(c => c == null));
		if (stored > stack.Count) stored = stack.Count;
	}

	public static void StackCollidersDisable()
	{
		Prune();
		List<Collider> frame = new List<Collider>();
		foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider))) {
			if (c.enabled && !IsIgnored(c)) {
				c.enabled = false;
				frame.Add(c);
			}
		}
		stack.Add(frame);
	}

	public static void StackCollidersEnable()
	{
		Prune();
		if (stack.Count == 0) return;
		List<Collider> frame = stack[stack.Count - 1];
		stack.RemoveAt(stack.Count - 1);
		foreach (Collider c in frame) {
			if (c != null) c.enabled = true;
		}
	}

	public static void StoreStack()
	{
		Prune();
		stored = stack.Count;
	}

	public static bool IsDisabled()
	{
		Prune();
		return stack.Count > stored;
	}

	/// <summary>
	/// Turns c off as part of the last frame, so the next StackCollidersEnable turns it on again.
	/// </summary>
	public static void Disable(Collider c)
	{
		if (c == null || !c.enabled) return;
		c.enabled = false;
		if (stack.Count > 0) stack[stack.Count - 1].Add(c);
	}

	public static void NewSizeX(BoxCollider c, float x)
	{
		Vector3 s = c.size;
		s.x = x;
		c.size = s;
	}

	public static void NewSizeY(BoxCollider c, float y)
	{
		Vector3 s = c.size;
		s.y = y;
		c.size = s;
	}

	public static void NewSizeZ(BoxCollider c, float z)
	{
		Vector3 s = c.size;
		s.z = z;
		c.size = s;
	}

	public static void NewSizeZ(GameObject go, float z)
	{
		BoxCollider c = go.GetComponent<BoxCollider>();
		if (c != null) NewSizeZ(c, z);
	}
}
