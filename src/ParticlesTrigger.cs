using UnityEngine;

/// <summary>
/// The particle effect over an interactive spot, made from the "ParticlesTrigger" resource. It
/// turns itself off when its animation ends, and TapInteraction plays it again.
/// </summary>
public class ParticlesTrigger : MonoBehaviour
{
	static Object res = null;

	/// <summary>
	/// Null when the resource is missing.
	/// </summary>
	public static GameObject Create()
	{
		if (res == null)
			res = IOUtils.LoadResource("ParticlesTrigger");
		if (res == null)
			return null;
		return (GameObject)Instantiate(res);
	}

	void Update()
	{
		PackedSprite ps = GetComponent<PackedSprite>();
		if (ps != null && !ps.IsAnimating())
			gameObject.active = false;
	}
}
