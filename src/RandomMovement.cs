/*
 * Moves an object between random points in a box collider's area at a fixed speed, keeping its z.
 */
using UnityEngine;

public class RandomMovement : MonoBehaviour
{
	public float speed = 1.0f; // units/second
	public BoxCollider box;
	Vector3 dest;
	bool move;

	/// <summary>
	/// Teleports the object to a random point and clears move, so the next Update picks a fresh
	/// target.
	/// </summary>
	public void Begin()
	{
		if (box)
		{
			float x = box.size.x / 2.0f;
			float y = box.size.y / 2.0f;
			Vector3 v = new Vector3(x, y, 0);
			Vector3 min = box.bounds.center - v;
			Vector3 max = box.bounds.center + v;
			dest.x = Random.Range(min.x, max.x);
			dest.y = Random.Range(min.y, max.y);
			dest.z = transform.position.z;
			transform.position = dest;
			move = false;
		}
	}

	void Update ()
	{
		// Alternates between picking a new target while idle and stepping toward the current one.
		// Move's return value decides whether movement continues.
		if (!move)
		{
			if (box)
			{
				float x = box.size.x / 2.0f;
				float y = box.size.y / 2.0f;
				Vector3 v = new Vector3(x, y, 0);
				Vector3 min = box.bounds.center - v;
				Vector3 max = box.bounds.center + v;
				dest.x = Random.Range(min.x, max.x);
				dest.y = Random.Range(min.y, max.y);
				dest.z = transform.position.z;
				move = true;
			}
		}
		else
		{
			Vector3 cur = transform.position;
			Vector3 to;
			// The step passed is speed times frame time; for example, 1.0 × 0.02 s = 0.02 units.
			move = MathUtils.Move(cur, dest, speed * Time.deltaTime, out to);
			transform.position = to;
		}
	}
}
