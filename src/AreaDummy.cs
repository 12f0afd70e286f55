using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the movies listed in movies, one after another, then changes scene. A movie runs for a
/// fixed time, as a device's full-screen movie would, with its subtitle shown on a kept object, so
/// no scene of its own is needed.
/// </summary>
public class AreaDummy : MonoBehaviour
{
	const float MOVIE_TIME = 3f;

	/// <summary>
	/// True while movies play; events wait meanwhile.
	/// </summary>
	public static bool play_movie = false;
	/// <summary>
	/// Indexes into MoviePlayer.movies, set by the callers before Load, and cleared by Load.
	/// </summary>
	public static int[] movies = new int[0];

	static AreaDummy dummy = null;
	TextMesh subtitle;

	/// <summary>
	/// in_game is true from a game location and false at boot; either way the scene changes
	/// through SceneTransition, which saves what is loaded.
	/// </summary>
	public static void Load(int scene, bool in_game)
	{
		Debug.Log("AreaDummy load scene " + scene + " in game " + in_game);
		// The movies already playing end with their own scene change.
		if (play_movie)
			return;
		if (movies == null || movies.Length == 0)
		{
			SceneTransition.ChangeScene(scene);
			return;
		}
		if (dummy == null)
		{
			GameObject go = new GameObject("AreaDummy");
			DontDestroyOnLoad(go);
			dummy = go.AddComponent<AreaDummy>();
			GameObject text = new GameObject("MovieSubtitle");
			text.transform.parent = go.transform;
			dummy.subtitle = text.AddComponent<TextMesh>();
			if (text.renderer == null)
			{
				text.AddComponent<MeshRenderer>();
			}
			text.active = false;
		}
		int[] list = movies;
		movies = new int[0];
		play_movie = true;
		InputManager.ignore_inputs = true;
		Loading.game_active = false;
		dummy.StartCoroutine(dummy.PlayMovies(list, scene));
	}

	IEnumerator PlayMovies(int[] list, int scene)
	{
		foreach (int idx in list)
		{
			if (idx < 0 || idx >= MoviePlayer.movies.Count)
			{
				Debug.LogWarning("movie " + idx + " not found");
				continue;
			}
			SubtitledMovie movie = MoviePlayer.movies[idx];
			Debug.Log("play movie " + movie.movie_name);
			subtitle.text = (movie.subtitle_text != null) ? movie.subtitle_text : string.Empty;
			subtitle.gameObject.active = true;
			yield return new WaitForSeconds(MOVIE_TIME);
		}
		subtitle.gameObject.active = false;
		play_movie = false;
		InputManager.ignore_inputs = false;
		SceneTransition.ChangeScene(scene);
	}
}
