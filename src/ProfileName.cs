/*
 * Component with no logic that marks the name label in a profile row.
 */
using UnityEngine;

public class ProfileName : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{
	}
}
