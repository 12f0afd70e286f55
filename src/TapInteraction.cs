/*
 * Makes a collider react to InputManager messages: hovering shows a cursor, runs over_action and
 * may start a shake, leaving runs out_action and restores the position, and a click runs Action.
 * Action checks an optional condition, then opens the linked zoom window or hidden-object scene
 * and runs the main action. Update drives the shake, starts the Glint coroutine each frame, and
 * creates sparkle and particle effects once the collider is enabled.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Collider))]
public class TapInteraction : MonoBehaviour {
	
	public EventAction action;
	
	public EventAction over_action;

    public EventAction out_action;

	public int cursor_idx = -1;

	public EventCondition condition;

	public ZoomWindow zoom_trigger;
	
	public HiddenObject ho_trigger;
	
	public bool has_particles;

	public bool has_sparkle = true;

	public bool shake = false;
	public float shake_timer = -1.0f;

	bool shaking = false;
	bool move = false;
	bool start_shake = false;

	Vector3 dest;
	float c_shake_timer;
	Vector3 shake_pos;

	private GameObject particles;
	private GameObject sparkles;

    bool started_glint = true;

	// Use this for initialization
	void Awake () {
		// Links the triggered windows back to this component.
		if (zoom_trigger!=null) zoom_trigger.interaction_trigger = this;
	
		if (ho_trigger!=null) ho_trigger.interaction_trigger = this;
	}

    IEnumerator Glint()
    {
        // Update starts this coroutine every frame. While one cycle is waiting, started_glint is
        // false and the new starts return at once. If AnimInteract.Create gives null, has_sparkle
        // is cleared, which stops further attempts.
        if (started_glint && has_sparkle)
        {
            if (sparkles == null)
            {
                if (collider.enabled)
                {
                    sparkles = AnimInteract.Create();
                    if (sparkles == null)
                    {
                        has_sparkle = false;
                    }
                    else
                    {
                        sparkles.transform.parent = transform;
						// Local scale is 0.75 divided by the scale GetScale reports, so the
						// effect's world size stays near 0.75; a reported scale of 1.5 gives a
						// local scale of 0.5.
						sparkles.transform.position = new Vector3(collider.bounds.center.x,collider.bounds.center.y,-30);
						Vector3 scale = GameObjectsUtils.GetScale(transform);
                        float scale_x = 0.75f / scale.x;
                        float scale_y = 0.75f / scale.y;
                        float scale_z = 0.75f / scale.z;
						Debug.Log("puuuuula");
						sparkles.transform.localScale = new Vector3(scale_x,scale_y,scale_z);
                    }
                }
            }
            else
            {
                // Int Random.Range excludes the maximum, so the sparkle shows for 0 to 2 seconds
                // and then stays hidden for 4 to 6 seconds.
                int first = Random.Range(0, 3);
                int second = Random.Range(4, 7);

                started_glint = false;
                sparkles.gameObject.active = true;
                yield return new WaitForSeconds((float)first);
                sparkles.gameObject.active = false;
                yield return new WaitForSeconds((float)second);
                started_glint = true;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (shaking)
		{
			// A negative shake_timer never counts down, so the shake lasts until InputOut or
			// InputClick.
			if (shake_timer>=0)
			{
				c_shake_timer-=Time.deltaTime;
				if (c_shake_timer<=0)
				{
					shaking = false;
					transform.position = shake_pos;
					move = false;
				}
			}

			// Picks a random point within 0.5 in x and y of the rest position, moves toward it at
			// 30 units per second, and picks another once Move returns false.
			if (!move)
			{
				Vector3 range = new Vector3(0.5f,0.5f,0);
				Vector3 min = shake_pos - range;
				Vector3 max = shake_pos + range;
				dest.x = Random.Range(min.x,max.x);
				dest.y = Random.Range(min.y,max.y);
				dest.z = transform.position.z;
				move = true;
			}
			else
			{
				Vector3 pos = transform.position;
                Vector3 new_pos;
                move = MathUtils.Move(pos, dest, 30 * Time.deltaTime, out new_pos);
                transform.position = new_pos;
			}

		}

        StartCoroutine("Glint");

		if (has_particles)
		{
			if (particles == null)
			{
				if (collider.enabled)
				{
					particles = ParticlesTrigger.Create();
					if (particles == null)
					{
						has_particles = false;
					}
					else
					{
						particles.transform.parent = transform;
						particles.transform.position = new Vector3(collider.bounds.center.x,collider.bounds.center.y,-30);
						Vector3 scale = GameObjectsUtils.GetScale(transform);
                        float scale_x = 0.75f / scale.x;
                        float scale_y = 0.75f / scale.y;
                        float scale_z = 0.75f / scale.z;
						particles.transform.localScale = new Vector3(scale_x,scale_y,scale_z);
					}
				}
			}
			else if (!particles.gameObject.active)
			{
				particles.gameObject.active = true;
				PackedSprite sm = particles.GetComponent<PackedSprite>();
				if (sm!=null) sm.PlayAnim(0,0);
			}
		}
	}
	
	public void Action()
	{
		if (condition!=null && !condition.Triggered()) return;

		if (zoom_trigger!=null)
		{
			zoom_trigger.Show();
		}

		if (ho_trigger!=null)
		{
			ho_trigger.Show();
		}

		if (action!=null)
		{
			action.Action();
		}

	}

	void InputClick()
	{
		Action();
		Cursors.Hide();

        if (shake)
        {
            transform.position = shake_pos;
            shaking = false;
            start_shake = false;
        }
	}

	void InputOver()
	{
        if (!Cursors.is_enabled)
            return;

		over_action.Action();
		if (!Cursors.mode_items)
		{
			Cursors.Show(cursor_idx, string.Empty,gameObject);
		}

		// start_shake blocks a second shake during the same hover after the timer ends; InputOut
		// or InputClick clears it.
		if (shake && !shaking && !start_shake)
		{
			shaking = true;
			move = false;
			start_shake = true;
			c_shake_timer = shake_timer;
			shake_pos = transform.position;
		}
	}

	void InputOut()
	{
		out_action.Action();
		Cursors.Hide();

        if (shake)
        {
            transform.position = shake_pos;
            shaking = false;
            start_shake = false;
        }
	}

	/// <summary>
	/// Stops new glint cycles; a running cycle still finishes and leaves the sparkle hidden.
	/// </summary>
	void StopSparkle()
	{
		has_sparkle = false;
	}

	/// <summary>
	/// Unlike StopSparkle, removes the effect object at once and keeps it from being recreated.
	/// </summary>
	void StopParticles()
	{
		Destroy(particles);
		particles = null;
		has_particles = false;
	}

}
