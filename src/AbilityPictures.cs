using UnityEngine;

/// <summary>
/// The pictures shown beside a speech bubble, made from the "AbilityPictures" resource: one child
/// picture per index. Without the resource nothing is drawn and Showing answers at once, so a
/// message chain never waits for it.
/// </summary>
public class AbilityPictures : MonoBehaviour
{
	public GameObject[] pictures = new GameObject[0];

	static AbilityPictures instance = null;
	static bool shown = false;
	PackedSprite anim;

	/// <summary>
	/// animate plays the picture's first animation, and Showing waits for that animation to end.
	/// </summary>
	public static void Show(GameObject owner, int idx, bool flip, bool animate)
	{
		shown = true;
		if (instance == null)
		{
			Object res = IOUtils.LoadResource("AbilityPictures");
			if (res != null)
			{
				GameObject go = (GameObject)Instantiate(res);
				instance = go.GetComponent<AbilityPictures>();
			}
		}
		if (instance != null)
			instance._Show(idx, animate);
	}

	void _Show(int idx, bool animate)
	{
		gameObject.SetActiveRecursively(true);
		anim = null;
		for (int i = 0; i < pictures.Length; i++)
		{
			pictures[i].SetActiveRecursively(i == idx);
		}
		if (idx < 0 || idx >= pictures.Length)
			return;

		PackedSprite ps = pictures[idx].GetComponent<PackedSprite>();
		if (animate && ps != null && ps.animations.Length > 0)
		{
			ps.PlayAnim(0);
			anim = ps;
		}
	}

	public static bool Showing()
	{
		if (!shown)
			return false;
		return instance == null || instance.anim == null || !instance.anim.IsAnimating();
	}

	public static void Hide()
	{
		shown = false;
		if (instance != null)
			instance.gameObject.SetActiveRecursively(false);
	}
}
