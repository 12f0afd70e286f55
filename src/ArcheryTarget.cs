/*
 * Marker component for the crosshair; ArcheryMode finds it as a child and uses its collider bounds
 * for hit tests.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class ArcheryTarget : MonoBehaviour
{
}
