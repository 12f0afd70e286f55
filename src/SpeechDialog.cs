/*
 * Layout table for a speech box prefab: dialog_sizes and line_count are read pairwise by index,
 * and their product is a box's character capacity.
 */
using UnityEngine;

public class SpeechDialog : MonoBehaviour
{
	public int[] dialog_sizes = new int[0];
	public int[] line_count = new int[0];
}
