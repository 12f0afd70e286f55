using UnityEngine;

/// <summary>
/// Sits on a camera with Slide; its box collider marks the area the camera may travel over.
/// The box is kept where it was in the world while the camera moves, so the bounds stay put.
/// </summary>
[RequireComponent (typeof (BoxCollider))]
public class CameraBoundsController : MonoBehaviour
{
	BoxCollider box;
	Vector3 world_center;

	void Awake()
	{
		box = GetComponent<BoxCollider>();
		world_center = transform.TransformPoint(box.center);
	}

	void LateUpdate()
	{
		box.center = transform.InverseTransformPoint(world_center);
	}
}
