using UnityEngine;

/// <summary>
/// Moves its object from where it starts to destination (local position) at speed once it is
/// active; an EventCondition waits for Ended and can Restart it.
/// </summary>
public class MoveEvent : MonoBehaviour
{
	public Vector3 destination;
	/// <summary>
	/// Units per second.
	/// </summary>
	public float speed = 30f;

	Vector3 start_pos;
	bool has_start = false;
	bool ended = false;

	void Awake()
	{
		KeepStart();
	}

	void KeepStart()
	{
		if (!has_start)
		{
			has_start = true;
			start_pos = transform.localPosition;
		}
	}

	public void Restart()
	{
		KeepStart();
		transform.localPosition = start_pos;
		ended = false;
	}

	public bool Ended()
	{
		return ended;
	}

	void Update()
	{
		if (ended)
			return;
		Vector3 pos;
		ended = !MathUtils.Move(transform.localPosition, destination, speed * Time.deltaTime, out pos);
		transform.localPosition = pos;
	}
}
