using UnityEngine;

/// <summary>
/// Pinch zoom of an orthographic camera: two fingers zoom in and out around their midpoint, one
/// finger pans while pan_move is on. The view never gets larger than the one it started with, and
/// stays inside it.
/// </summary>
public class PinchZoom : MonoBehaviour
{
	public static bool pan_move = true;
	static bool pinch_enabled = true;

	/// <summary>
	/// Smallest size, as a part of the start size; each zoom step changes the size by step.
	/// </summary>
	public float min_zoom = 0.5f;
	public float step = 0.05f;

	Camera cam;
	float start_size;
	Vector3 start_pos;

	void Awake()
	{
		cam = GetComponent<Camera>();
		start_size = cam.orthographicSize;
		start_pos = transform.localPosition;
	}

	public static void EnablePinch(bool enable)
	{
		pinch_enabled = enable;
	}

	public void ResetPinch()
	{
		if (cam == null) return;
		cam.orthographicSize = start_size;
		transform.localPosition = start_pos;
	}

	/// <summary>
	/// Zooms all the way in on the screen point pos.
	/// </summary>
	public void ZoomTo(Vector3 pos)
	{
		if (cam == null) return;
		Vector3 target = cam.ScreenToWorldPoint(pos);
		cam.orthographicSize = start_size * min_zoom;
		transform.position = new Vector3(target.x, target.y, transform.position.z);
		Clamp();
	}

	void Update()
	{
		if (!pinch_enabled) return;
		if (InputManager.ZoomingIn()) {
			Zoom(1 - step);
		}
		else if (InputManager.ZoomingOut()) {
			Zoom(1 + step);
		}
		else if (pan_move && InputManager.ZoomMove()) {
			// The finger's move in pixels, as world units.
			Vector2 delta = InputManager.position - InputManager.old_position;
			float units = 2 * cam.orthographicSize / Screen.height;
			transform.position -= new Vector3(delta.x * units, delta.y * units, 0);
			Clamp();
		}
	}

	/// <summary>
	/// The world point under the fingers stays where it is.
	/// </summary>
	void Zoom(float factor)
	{
		Vector3 center = InputManager.ZoomPos();
		Vector3 before = cam.ScreenToWorldPoint(center);
		cam.orthographicSize = Mathf.Clamp(cam.orthographicSize * factor, start_size * min_zoom, start_size);
		Vector3 after = cam.ScreenToWorldPoint(center);
		transform.position += new Vector3(before.x - after.x, before.y - after.y, 0);
		Clamp();
	}

	void Clamp()
	{
		float h = start_size - cam.orthographicSize;
		float w = h * cam.aspect;
		Vector3 p = transform.localPosition;
		p.x = Mathf.Clamp(p.x, start_pos.x - w, start_pos.x + w);
		p.y = Mathf.Clamp(p.y, start_pos.y - h, start_pos.y + h);
		transform.localPosition = p;
	}
}
