/*
 * One target made of a bullseye and a hit interaction that can move along move_to, blink in and
 * out, or both. ArcheryPlay calls MakeActive to show it at its start position, DeactivateColliders
 * after a shot and Deactivate when moving on. The disable object is shown whenever the target is
 * hidden. Update pauses all movement and blinking while either interaction waits for an arrow.
 */
using UnityEngine;

public class TargetHit : MonoBehaviour
{
	public AbilityInteraction bullseye;
	public AbilityInteraction hit;
	public GameObject disable;

	public bool toggled;
	public bool movement;

	public Vector3[] move_to = new Vector3 [0];
	int c_path;
	Vector3 start_pos;

	bool is_enabled = true;

	/// <summary>
	/// Seconds between blinks for a still toggled target, and seconds a moving toggled target stays
	/// hidden after finishing its path.
	/// </summary>
	const float WAIT_TIMER = 5;
	const float WAIT_MOVE_TIMER = 2;
	float toggle_timer = WAIT_TIMER;

	void Awake()
	{
		start_pos = transform.localPosition;
	}

	public void MakeActive()
	{
		gameObject.SetActiveRecursively(true);
		if (disable != null)
			disable.active = false;

		is_enabled = true;
		toggle_timer = WAIT_TIMER;
		transform.localPosition = start_pos;
		c_path = 0;
	}

	public void DeactivateColliders()
	{
		bullseye.gameObject.active = false;
		hit.gameObject.active = false;

		// is_enabled false freezes Update's movement and blinking until MakeActive runs.
		is_enabled = false;
	}
	
	public void Deactivate()
	{
		gameObject.SetActiveRecursively(false);
		if (disable != null)
			disable.active = true;
	}

	void Update()
	{
		if (movement)
		{
			if ((is_enabled) && (!bullseye.waiting_arrow) && (!hit.waiting_arrow))
			{
				// Visibility is read from the renderer, because the root object stays active while
				// hidden so that Update keeps running.
				if (renderer.enabled)
				{
					Vector3 pos;
					bool c = MathUtils.Move(transform.localPosition, move_to [c_path], 10f * Time.deltaTime, out pos);
					transform.localPosition = pos;
					if (!c)
					{
						c_path ++;
						// After the last point, a toggled target hides for two seconds and then
						// reappears at its start; otherwise it snaps back to start and repeats the
						// path.
						if (c_path >= move_to.Length)
						{
							c_path = 0;
							if (toggled)
							{
								// Switching off everything and then turning the root back on keeps
								// Update running while the children are hidden.
								gameObject.SetActiveRecursively(false);
								gameObject.active = true;
								renderer.enabled = false;

								bullseye.gameObject.active = false;
								hit.gameObject.active = false;

								if (disable != null)
									disable.active = true;

								toggle_timer = WAIT_MOVE_TIMER;
							}
							else 
								transform.localPosition = start_pos;
						}
					}
				}
				else
				{
					toggle_timer -= Time.deltaTime;
					if (toggle_timer < 0)
					{
						toggle_timer = WAIT_MOVE_TIMER;

						gameObject.SetActiveRecursively(true);
						renderer.enabled = true;

						bullseye.gameObject.active = true;
						hit.gameObject.active = true;
						
						if (disable != null)
							disable.active = false;
		
						transform.localPosition = start_pos;
					}
				}
			}
		}
	
		else if ((toggled) && (is_enabled) && (!bullseye.waiting_arrow) && (!hit.waiting_arrow))
		{
			toggle_timer -= Time.deltaTime;
			if (toggle_timer < 0)
			{
				toggle_timer = WAIT_TIMER;

				if (renderer.enabled)
				{
					gameObject.SetActiveRecursively(false);
					gameObject.active = true;
					renderer.enabled = false;

					bullseye.gameObject.active = false;
					hit.gameObject.active = false;

					if (disable != null)
						disable.active = true;
				}
				else
				{
					gameObject.SetActiveRecursively(true);
					renderer.enabled = true;

					bullseye.gameObject.active = true;
					hit.gameObject.active = true;
					
					if (disable != null)
						disable.active = false;
				}
			}
		}
	}
}
