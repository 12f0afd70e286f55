/*
 * A slot that stores the index of the piece on it, or -1 when empty.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class ObjectPosition : MonoBehaviour {
	public int holding_object_idx = -1;

}
