/*
 * Animates a found object: it spawns a marker at the object's screen position, then floats and
 * fades the object for half a second. Afterwards it restores the position and opacity, hides the
 * object and removes this component.
 */
using UnityEngine;
using System.Collections;

public class FoundEffect : MonoBehaviour 
{
	Vector3 pos;

	void Awake () 
	{
		// Saved so Play can put the object back after the tween.
		pos = transform.position;
		transform.position = new Vector3(pos.x, pos.y, pos.z - 100);
		
		Vector3 scr_pos = new Vector3(collider.bounds.center.x, collider.bounds.center.y, transform.position.z - 1);
		Camera cam = GameObjectsUtils.FindCamera(gameObject.layer);
		if (cam != null) {
			scr_pos = cam.WorldToScreenPoint (scr_pos);
		}
		HOFound.Create(scr_pos);

		Destroy(GetComponent<BoxCollider>());
		Vector3 new_pos = new Vector3(transform.position.x, transform.position.y + 10, transform.position.z);
		iTween.MoveTo(gameObject, new_pos, 0.5f);
		iTween.FadeTo(gameObject, 0, 0.5f);
		StartCoroutine(Play ());
	}

	IEnumerator Play() 
	{
		// Waits slightly past the 0.5 s tweens so they finish first.
		yield return new WaitForSeconds(0.55f);

		transform.position = pos;
		
		gameObject.renderer.material.color = new Color(gameObject.renderer.material.color.r, gameObject.renderer.material.color.g, gameObject.renderer.material.color.b, 1);
		gameObject.active = false;
		Destroy(GetComponent<FoundEffect>());
	}

}
