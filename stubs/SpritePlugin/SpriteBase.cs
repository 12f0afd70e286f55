// Stands in for the sprite base class of the 2D sprite plug-in: a sprite's size and offset.
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
	public float width;
	public float height;
	public Vector3 offset;

	public void SetOffset(Vector3 o)
	{
		offset = o;
	}
}
