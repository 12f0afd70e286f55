/*
 * Passes a touch on this ring's collider to the compass minigame, when one is assigned.
 */
using UnityEngine;

[RequireComponent( typeof(SphereCollider) )]
public class RotateCompass : MonoBehaviour
{
	public GameObject rotate_object;
	
	[HideInInspector]
	public CompassMinigame minigame;

	void InputTouch()
	{
		if ( minigame != null )
		{
			minigame.RotateRing( this );
		}
	}
}
