// Stands in for the iTween tweening library: FadeTo and MoveTo add an iTween component to the
// target that moves its position or the alpha of its material color, linearly with the frames,
// lands exactly on the end value and removes itself.
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool fade;
	Vector3 from, to;
	float from_alpha, to_alpha;
	float time, elapsed;

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		iTween t = (iTween)target.AddComponent(typeof(iTween));
		t.fade = true;
		t.from_alpha = target.renderer != null ? target.renderer.material.color.a : alpha;
		t.to_alpha = alpha;
		t.time = time;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween t = (iTween)target.AddComponent(typeof(iTween));
		t.from = target.transform.position;
		t.to = position;
		t.time = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float k = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		if (fade) {
			if (renderer != null) {
				Color c = renderer.material.color;
				c.a = k < 1 ? Mathf.Lerp(from_alpha, to_alpha, k) : to_alpha;
				renderer.material.color = c;
			}
		}
		else {
			transform.position = k < 1 ? Vector3.Lerp(from, to, k) : to;
		}
		if (k >= 1) Destroy(this);
	}
}
