using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GroupObject 
{
	/// <summary>
	/// Objects in one group are alternatives to each other.
	/// </summary>
	public List<GameObject> ho_group = new List<GameObject>(); // group of alternative objects
	[HideInInspector]
	public bool found;
	[HideInInspector]
	public bool multiple; // more copies of group of objects
}
