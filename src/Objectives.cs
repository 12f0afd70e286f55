/*
 * Keeps the list of active objectives for the current profile and shows one text line for each.
 * The first instance becomes the static singleton, and the public static methods do nothing until
 * it exists. Objective indexes are saved per profile under the profile name plus "Objectives": one
 * key holds the count and one key per position holds the index. Index 0 is a placeholder line
 * shown only while the list is empty. Adding or removing an objective opens the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Objectives : MonoBehaviour
{
	/// <summary>
	/// Vertical step between lines; line n is placed at the template's y plus n times this value.
	/// </summary>
	const float offset = -7f;
	public static Objectives objectives;
	public GameObject arrow_right;
	public GameObject arrow_down;
	public TextMesh text_objective;
	List<GameObject> objectives_texts;
	List<int> active_objectives;
	bool showing;
	/// <summary>
	/// Resets the panel to its closed state with the right arrow showing; Start calls it on every
	/// instance.
	/// </summary>
	void StartLevel()
	{
		showing = false;
		if (arrow_right != null) {
			arrow_right.active = true;
		}
		if (arrow_down != null) {
			arrow_down.active = false;
		}
	}

	void _Toggle()
	{
		showing = !showing;
		if (arrow_right != null) {
			arrow_right.active = !showing;
		}
		if (arrow_down != null) {
			arrow_down.active = showing;
		}
		foreach (GameObject go in objectives_texts) {
			go.gameObject.SetActiveRecursively (showing);
		}
	}

	void Start()
	{
		// Only the first instance loads saved data and builds lines; a later instance only resets
		// its arrows.
		if (objectives == null) {
			objectives = this;
			active_objectives = new List<int> ();
			objectives_texts = new List<GameObject> ();
			// read active objectives
			if(IOUtils.Exists(Profiles.GetCurrentProfileName()+"Objectives"))
			{
				int cnt = IOUtils.ReadInt(Profiles.GetCurrentProfileName()+"Objectives");
				for(int i=0;i<cnt;i++)
				{
					int idx = IOUtils.ReadInt(Profiles.GetCurrentProfileName()+"Objectives"+i);
					active_objectives.Add(idx);
				}
			}
			if (text_objective != null) {
				// add any active objectives
				if (active_objectives.Count == 0) {
					_AddObjective (0);
				} else {
					foreach(int objective in active_objectives)
					{
						_AddObjective(objective);
					}
				}
				// The template line is hidden after cloning, so only the clones are shown.
				text_objective.gameObject.SetActiveRecursively(false);
			}
		}
		StartLevel ();
	}
	
	/// <summary>
	/// Removes the first matching index and rebuilds every line, so the lines stay next to each
	/// other with no gap. An unknown index is logged and nothing changes.
	/// </summary>
	void _RemoveObjective(int idx)
	{
		bool found = false;
		for(int i=0;i<active_objectives.Count;i++)
		{
			if(active_objectives[i]==idx)
			{
				active_objectives.RemoveAt(i);
				found = true;
				break;
			}
		}
		if(found==false)
		{
			Debug.Log("unable to remove objective "+idx);
			return ;
		}

		foreach (GameObject go in objectives_texts) {
			UnityEngine.Object.Destroy(go);
		}
		objectives_texts.Clear ();
		if (active_objectives.Count == 0) {
			_AddObjective (0);
		} else {
			foreach(int objective in active_objectives)
			{
				_AddObjective(objective);
			}
		}
	}

	void _AddObjective(int idx)
	{
		if (text_objective == null) {
			return ;
		}
		Debug.Log("_ADDObjective"+idx);
		// The text comes from list 4, at the objective's index.
		string msg = GameTexts.GetText(4, idx, 100);
		GameObject line = (GameObject)GameObject.Instantiate (text_objective.gameObject);
		line.transform.parent = text_objective.transform.parent;
		Vector3 temp_pos = text_objective.transform.localPosition;
		// For example, with two lines already shown, the new line goes 14 units below the
		// template.
		temp_pos.y += objectives_texts.Count * offset;
		line.transform.localPosition = temp_pos;
		line.GetComponent<TextMesh> ().text = msg;
		objectives_texts.Add (line);
		// The new line copies the panel's state, so it stays hidden while the panel is closed.
		line.gameObject.SetActiveRecursively (showing);
	}

	public static void Save()
	{
		if (objectives == null) {
			return ;
		}
		// Writes each index under its position and then the count, which Start reads back to
		// rebuild the list.
		for(int i=0;i<objectives.active_objectives.Count;i++)
		{
			IOUtils.Store(Profiles.GetCurrentProfileName() + "Objectives"+i,objectives.active_objectives[i]);
		}
		IOUtils.Store(Profiles.GetCurrentProfileName()+"Objectives", objectives.active_objectives.Count);
	}
	public static void EraseData(string profile)
	{
		IOUtils.Delete(profile+"Objectives");
	}
	public static void Toggle()
	{
		if (objectives == null) {
			return ;
		}
		objectives._Toggle ();
	}

	public static void AddObjective(int idx)
	{
		if (objectives == null) {
			return ;
		}

		if(objectives.active_objectives.Contains(idx))
		{
			return ;
		}
		// Index 0 is only the placeholder and is never stored as an active objective.
		if(idx == 0)
		{
			return ;
		}
		// The first real objective replaces the placeholder, so its line is destroyed first.
		if(objectives.active_objectives.Count == 0)
		{
			foreach (GameObject go in objectives.objectives_texts) {
				UnityEngine.Object.Destroy(go);
			}
			objectives.objectives_texts.Clear ();
		}

		objectives.active_objectives.Add (idx);
		objectives._AddObjective (idx);
		if (!objectives.showing) {
			objectives._Toggle();
		}
	}
	
	public static void RemoveObjective(int idx)
	{
		if (objectives == null) {
			return ;
		}
		objectives._RemoveObjective (idx);
		if (!objectives.showing) {
			objectives._Toggle();
		}
	}
}
