using UnityEngine;

/// <summary>
/// Turns the object about its z axis at a steady speed while enabled; dir_left turns it
/// anticlockwise. GearsMinigame switches these on along a chain of meshing gears.
/// </summary>
public class ConstantRotation : MonoBehaviour
{
	public bool dir_left = false;
	/// <summary>
	/// Degrees per second.
	/// </summary>
	public float speed = 45f;

	void Update()
	{
		float angle = speed * Time.deltaTime;
		transform.Rotate(0, 0, dir_left ? angle : -angle);
	}
}
