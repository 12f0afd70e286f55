using UnityEngine;

/// <summary>
/// The yellow fly that AreaSpecific lets loose in a location: it wanders over the screen, and when
/// tapped it goes into the hint jar as one more hint. Untouched, it flies off after a while.
/// </summary>
[RequireComponent(typeof(Collider))]
public class YellowFly : MonoBehaviour
{
	const float SPEED_NORMAL = 20f;
	const float SPEED_ADVANCED = 40f;
	/// <summary>
	/// Seconds before an untouched fly leaves.
	/// </summary>
	const float LIFE_TIME = 30f;

	/// <summary>
	/// Flies are faster on the advanced difficulty; set per location by Init.
	/// </summary>
	static float speed = SPEED_NORMAL;

	public AudioClip catch_sound;

	float life = LIFE_TIME;
	Vector3 dest;
	bool move = false;

	public static void Init()
	{
		speed = (Profiles.difficulty == 0) ? SPEED_NORMAL : SPEED_ADVANCED;
	}

	void Update()
	{
		life -= Time.deltaTime;
		if (life <= 0)
		{
			Destroy(gameObject);
			return;
		}

		// Wanders between random points of the area AreaSpecific spawns it in.
		if (!move)
		{
			dest = new Vector3(Random.Range(-100f, 100f), Random.Range(-60f, 90f), transform.localPosition.z);
			move = true;
		}
		Vector3 pos;
		move = MathUtils.Move(transform.localPosition, dest, speed * Time.deltaTime, out pos);
		transform.localPosition = pos;
	}

	void InputClick()
	{
		Debug.Log("yellow fly caught");
		AudioManager.PlayClip(catch_sound, GameSound.SoundType.SoundType_FX, false);
		JarHint.AddHint();
		Destroy(gameObject);
	}
}
