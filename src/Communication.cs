using UnityEngine;

/// <summary>
/// Starts the game's link with its platform: the menu buttons call through ExternSupport.support.
/// </summary>
public class Communication
{
	public static void Init()
	{
		if (ExternSupport.support != null)
			return;

		GameObject go = new GameObject("ExternSupport");
		Object.DontDestroyOnLoad(go);
		ExternSupport.support = go.AddComponent<ExternSupport>();
		ExternSupport.Init();
		Debug.Log("communication started");
	}
}
