using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One round of a hidden-object scene, hidden_objects[current_play_count] in HiddenObject: which
/// groups are searched, which children stay hidden while it is shown, and what its completion
/// does.
/// </summary>
[System.Serializable]
public class MonoHiddenObject
{
	// Groups always searched, taken first up to find_items.
	public List<GroupObject> imperative_objects = new List<GroupObject>();
	// Groups drawn at random to fill the round up to find_items.
	public List<GroupObject> random_objects = new List<GroupObject>();
	public int find_items = 8;
	// Children of the scene that Show leaves off; HiddenObject keeps it up to date on Close.
	public List<GameObject> dont_enable_list = new List<GameObject>();
	public List<PackedSprite> play_anims = new List<PackedSprite>();
	// Runs when the completed round is closed.
	public EventAction action;
	[HideInInspector]
	public bool used_hint = false;

	public bool IsInDontEnableList(GameObject go)
	{
		return dont_enable_list.Contains(go);
	}

	public void ShouldEnable(GameObject go)
	{
		dont_enable_list.Remove(go);
	}

	/// <summary>
	/// ReadKeys adds the saved entries on every Show, so an entry is never added twice.
	/// </summary>
	public void ShouldDisable(GameObject go)
	{
		if (!dont_enable_list.Contains(go))
			dont_enable_list.Add(go);
	}

	public void PlayAnims()
	{
		// A sprite with no animations is skipped.
		foreach (PackedSprite sprite in play_anims)
		{
			if (sprite != null && sprite.animations.Length > 0)
				sprite.DoAnim(0);
		}
	}

	public void Complete()
	{
		Debug.Log("ho round complete");
		if (action != null)
			action.Action();
	}
}
