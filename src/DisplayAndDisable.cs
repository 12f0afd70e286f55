using UnityEngine;

/// <summary>
/// Keeps the object shown for time seconds, then switches it off.
/// </summary>
public class DisplayAndDisable : MonoBehaviour
{
	public float time = 1f;

	void Start()
	{
		// Start runs after the caller has set time, on the frame after AddComponent.
		gameObject.active = true;
		if (renderer != null)
			renderer.enabled = true;
		Invoke("Disable", time);
	}

	void Disable()
	{
		gameObject.active = false;
	}
}
