/*
 * Fades the object's material alpha back and forth with iTween. When alpha is exactly 1 it fades
 * to alpha_min, and when it reaches alpha_min it fades back to 1.
 */
using UnityEngine;

public class BlinkFade : MonoBehaviour
{
	public float alpha_min = 0.0f;
	public float fade_in = 0.5f;
	public float fade_out = 0.5f;
	
	private bool ping_pong = true;

	// Update is called once per frame
	void Update () 
	{
		Color color = gameObject.renderer.material.color;
	
		if (ping_pong)
		{
			if (color.a == 1.0f)
			{
				iTween.FadeTo(gameObject, alpha_min, fade_out);
				ping_pong = false;
			}
		}
		else
		{
			if (color.a == alpha_min)
			{
				iTween.FadeTo(gameObject, 1.0f, fade_in);
				ping_pong = true;
			}
		}
	}
}
