/*
 * Prints the current screen width and height every frame, separated by a space.
 */
using UnityEngine;

public class FindResolution : MonoBehaviour
{
	void Update ()
	{
		print(Screen.width + " " + Screen.height);
	}
}
