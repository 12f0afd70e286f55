/*
 * Turns an object into a clickable scene exit: it attaches a direction arrow sprite to the object,
 * shows a cursor label on hover, and needs two clicks to leave. The first click shows the arrow
 * for two seconds. A second click within that window runs Action, which either loads a dummy area
 * with the exit's movies or changes scene directly.
 */
using UnityEngine;
using System.Collections;

public class ExitScene : MonoBehaviour
{
	/// <summary>
	/// Shared by every exit, so the arrow prefab is loaded only once.
	/// </summary>
	static Object res = null;
	public int scene_name_idx;
	public int arrow_anim;
	public bool first = true;	//is first click
	public int[] movies = new int[0];

	PackedSprite ps;
	public int cursor_idx = -1;
	public int scene_idx = -1;

	public void ShowArrow (bool show)
	{
		if (ps != null)
		{
			ps.gameObject.active = show;
			if (show) {ps.DoAnim (arrow_anim);}
		}
	}
	
	void Awake()
	{
		if (res == null) res = IOUtils.LoadResource("DirArrows");		//load

		GameObject arrow;
		if (res != null)
		{
			arrow = (GameObject) Instantiate (res);
			arrow.transform.parent = gameObject.transform;
			arrow.transform.position = gameObject.collider.bounds.center;
			// Keeps the local x and y taken from the collider centre, but sets local z to -30.
			arrow.transform.localPosition = new Vector3
				(arrow.transform.localPosition.x,arrow.transform.localPosition.y,-30);
			arrow.active = false;
			ps = arrow.GetComponent<PackedSprite>();
			if (NavButton.nav_button != null) ShowArrow(NavButton.nav_button.show);
		}
	}

	void Action()
	{
		if (scene_idx >= 0)		//save load
		{
			// The dummy load with movies is used only when no save exists for this scene index and
			// movies is not empty; scene_idx 2 targets scene 3.
			if (!SaveGameManager.SaveGameExists(Profiles.GetCurrentProfileName(),
				scene_idx) && movies.Length>0)
			{
				AreaDummy.movies = new int[movies.Length];
 				for (int i=0; i<movies.Length; i++)
				{
					AreaDummy.movies[i] = movies[i];
				}
				Debug.LogWarning("scene idx dummyload:"+scene_idx);
				AreaDummy.Load(scene_idx+1, true);
			}
			else
			{
				Debug.LogWarning("scene idx scenetransition:"+scene_idx);
				SceneTransition.ChangeScene(scene_idx+1);
			}
		}
	}

	void InputOver()
	{
		if (!Cursors.is_enabled) return;
		if (!Cursors.mode_items)
		{
			Cursors.Show(cursor_idx, GameTexts.GetText(6,scene_name_idx,30), gameObject);
			ShowArrow(true);
		}
	}
	void InputClick()
	{
		Cursors.Hide();
		if (first)
		{
			StartCoroutine("Navigation");
		}
		else
		{
			Action();
			first = !first;
		}
	}

	IEnumerator Navigation()
	{
		ShowArrow(true);
		first = false;
		yield return new WaitForSeconds(2.0f);
		ShowArrow(false);
		first = true;
	}
	void InputOut()
	{
		Cursors.Hide();
		ShowArrow(NavButton.nav_button.show);
	}
}
