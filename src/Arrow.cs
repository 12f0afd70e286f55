/*
 * Flies one arrow from its spawn point to the screen point chosen while aiming. Begin builds a
 * four-waypoint path and picks the sprite animation. Update moves the arrow along the path at 325
 * units per second and rescales it from the remaining distance, setting end at the last waypoint.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
	public AudioClip shoot_sound;
	[HideInInspector] public AbilityInteraction interaction;
	Vector3 dest;
	float dist;
	int c_idx;
	[HideInInspector] public bool end = true;
	Vector3[] path = new Vector3[max_idx];
	const int max_idx = 4;

	/// <summary>
	/// Screen offset of 65 pixels upward applied to the pointer, shared with ArcheryMode's
	/// crosshair.
	/// </summary>
	static public Vector2 archery_offset = new Vector3(0, 65);
	

	public void Begin(AbilityInteraction a_interaction, Vector2 pos)
	{
		interaction = a_interaction;
		pos += archery_offset;
		end = false;
		Camera c = GameObjectsUtils.FindCamera(a_interaction.gameObject.layer);
		dest = c.ScreenToWorldPoint(pos);
		dest.z = a_interaction.collider.bounds.center.z - 1;

		Vector3 start = transform.position;
		start.z -= 10;
		transform.position = start;
		for (int i=0; i<3; ++i)
		{
			// Waypoints sit at 1/4, 2/4 and 3/4 of the way, all lifted to 20 above dest because _h
			// is always zero; e.g. start x 0 and dest x 100 give x 25, 50 and 75.
			path [i] = (dest * (i + 1) + start * (max_idx - i - 1)) / max_idx;
			int n = Mathf.Abs((max_idx - 1) / 2 - i - 1) + 1;
			float _h = 0 * n * n;
			float _y = 20 - _h;
			path [i].y = dest.y + _y;
		}
		path[max_idx - 1] = dest;

		dist = (start - dest).magnitude;

		int layer = interaction.gameObject.layer;
		GameObjectsUtils.DeepSetLayer(gameObject, layer);

		AudioManager.PlayClip(shoot_sound, GameSound.SoundType.SoundType_FX, false);

		PackedSprite ps = GetComponent<PackedSprite>();
		int anim = 0;
		print ("start " + start.x + " dest " + dest.x);
		// Near-vertical shots, under 10 units apart in x, use animation 1; rightward shots mirror
		// the sprite with a 180 degree turn about y.
		if (Mathf.Abs(dest.x - start.x) < 10)
			anim = 1;
		else if (dest.x > start.x)
			transform.localEulerAngles = new Vector3(0, 180, 0);
		ps.PlayAnim(anim, 0);
	}

	void Update()
	{
		if (end)
			return;

		Vector3 src = transform.position;
		Vector3 dst;
		bool c = MathUtils.Move(src, path [c_idx], 325 * Time.deltaTime, out dst);
		// When Move reports false, the next waypoint becomes the target; after the last one, end
		// stops the updates.
		if (!c)
		{
			if (c_idx < max_idx - 1)
				c_idx ++;
			else
				end = true;
		}
		transform.position = dst;
		float distance = (transform.position - dest).magnitude;
		float scale = MathUtils.LinearScaling(0, 0.25f, dist, 1, distance);
		transform.localScale = new Vector3(scale, scale, 1);
	}
}
