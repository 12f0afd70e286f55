/*
 * Flashes the object's renderer like lightning. It starts hidden, and each cycle waits a random
 * min_timer to max_timer seconds, then shows it blink times. The play flag lets Update start a new
 * cycle only after the previous one ends.
 */
using UnityEngine;
using System;
using System.Collections;

public class Lightning : MonoBehaviour 
{
	public int blink = 1;
	public float blink_in_time = 0.1f;
	public float blink_out_time = 0.02f;
	public float min_timer = 5.0f;
	public float max_timer = 12.0f;
	
	bool play;

	// Use this for initialization
	void Start () 
	{
		gameObject.renderer.enabled = false;
		
		play = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if (!play)
		{
			play = true;
			StartCoroutine(Play());
		}
	}
	
	IEnumerator Play ()
	{
		float time = UnityEngine.Random.Range(min_timer, max_timer);
		
		yield return new WaitForSeconds (time);
		
		// Each flash waits blink_out_time hidden, then stays visible for blink_in_time. For
		// example, blink 2 with the defaults shows the renderer for 0.1 s twice within 0.24 s.
		for (int i = 0; i < blink; ++i)
		{
			yield return new WaitForSeconds(blink_out_time);
			
			gameObject.renderer.enabled = true;
			
			yield return new WaitForSeconds(blink_in_time);
			
			gameObject.renderer.enabled = false;
		}

		play = false;
	}
}
