/*
 * Holds tunable offsets and scales for a frame and its buttons as plain fields. Nothing in this
 * file reads or changes them.
 */
using UnityEngine;

public class FrameBounds : MonoBehaviour
{
	public float buttons_offset_x = 0;
	public float offset_left = -2.6f;
	public float offset_left_edges = -1.44f;
	public float offset_right = -1.4f;
	public float offset_right_edges = -2.6f;
	public float offset_top = 17.125f;
	public float offset_top_edges = 16.1f;
	public float offset_bottom = 12.375f;
	public float offset_bottom_edges = 13.7f;
	public float offset_center_left = -1.5f;
	public float offset_center_top = 15.1f;
	public float scale_width = 2.05f;
	public float scale_height = 2.05f;
	public float buttons_offset_y = 2;
}
