/*
 * Pans a camera in local x and y within min and max limits, and reports the bounds of the visible
 * area. Start caches the camera, an optional CameraBoundsController and the frustum planes.
 * GetBounds relies on that cache, so it must not be called before Start.
 */
using UnityEngine;

public class Slide : MonoBehaviour 
{
	
	[HideInInspector]
	public float min_x;
	[HideInInspector]
	public float max_x;
	[HideInInspector]
	public float min_y;
	[HideInInspector]
	public float max_y;
	
	Camera zoom_camera;
	CameraBoundsController bounds_ctrl;
	Plane []planes;
	
	// Use this for initialization
	void Start () 
	{
		zoom_camera = GetComponent<Camera>();
		bounds_ctrl = GetComponent<CameraBoundsController>();
		planes = GeometryUtility.CalculateFrustumPlanes (zoom_camera);
	}
	
	public void GetBounds (out float minx, out float maxx, out float miny, out float maxy)
	{
		if (bounds_ctrl != null)
        {
			// With a controller, bounds come from its collider, as center minus and plus extents
			// on each axis.
			minx = (bounds_ctrl.collider.bounds.center.x - bounds_ctrl.collider.bounds.extents.x);
			maxx = (bounds_ctrl.collider.bounds.center.x + bounds_ctrl.collider.bounds.extents.x);
			miny = (bounds_ctrl.collider.bounds.center.y - bounds_ctrl.collider.bounds.extents.y);
			maxy = (bounds_ctrl.collider.bounds.center.y + bounds_ctrl.collider.bounds.extents.y);
		}
		else
		{
			// CalculateFrustumPlanes orders the planes left, right, bottom, top. Their distances,
			// taken from Start, are offset by the current position.
			minx = -planes[0].distance+transform.position.x;
			maxx = planes[1].distance+transform.position.x;
			miny = -planes[2].distance+transform.position.y;
			maxy = planes[3].distance+transform.position.y;
		}
	}
		
	public void Move (Vector3 move_pos, Vector3 prev_pos)
	{
		// The position moves opposite to the pointer delta and is then clamped. For example, x 3
		// with a drag from 5 to 6 gives 2, kept within min_x to max_x.
		float mdx = Mathf.Clamp(transform.localPosition.x - (move_pos.x - prev_pos.x), min_x, max_x);
		float mdy = Mathf.Clamp(transform.localPosition.y - (move_pos.y - prev_pos.y), min_y, max_y);
		
		transform.localPosition = new Vector3 (mdx, mdy, transform.localPosition.z);
	}

	/// <summary>
	/// Changing max_x re-clamps the current x at once, so the camera does not stay beyond the new
	/// limit.
	/// </summary>
	public void UpdateMaxX (float x)
	{
		max_x = x;
		
		float mdx = Mathf.Clamp(transform.localPosition.x, min_x, max_x);
		
		transform.localPosition = new Vector3 (mdx, transform.localPosition.y, transform.localPosition.z);
	}
}
