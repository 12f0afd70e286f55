using UnityEngine;
using System;
using System.Collections;

public class Blink : MonoBehaviour 
{
	public float min_timer = 5.0f;
	public float max_timer = 10.0f;
	public float hide_timer = 0.1f;
	
	bool play;
	
	// Use this for initialization
	void Start () 
	{
		play = false;
	}

	/// <summary>
	/// One blink per run: wait a random min_timer..max_timer, hide the renderer for hide_timer,
	/// then allow Update to start the next.
	/// </summary>
	IEnumerator StartBlink ()
	{
		float timer = UnityEngine.Random.Range(min_timer, max_timer);

		yield return new WaitForSeconds (timer);
							
		renderer.enabled = false;
		yield return new WaitForSeconds(hide_timer);
		renderer.enabled = true;
		
		play = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// The play flag keeps only one blink coroutine running.
		if (!play)
		{
			play = true;
			

			StartCoroutine(StartBlink());
		}
	}

	// Deactivating stops the coroutine mid-blink, so the renderer is shown again and the next
	// activation starts a new blink.
	void OnDisable()
	{
		play = false;
		renderer.enabled = true;
	}
}
