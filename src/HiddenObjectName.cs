using UnityEngine;

/// <summary>
/// One label of the hidden-object list (the HO_name prefab). group_object is the group it names;
/// marker is the child that crosses the label out when the group is found.
/// </summary>
public class HiddenObjectName : MonoBehaviour
{
	public GameObject marker;
	[HideInInspector]
	public GroupObject group_object;

	void Awake()
	{
		// The marker shows only once HiddenObject turns it on for a found group.
		if (marker != null)
			marker.active = false;
	}
}
