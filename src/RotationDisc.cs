/*
 * One disc of the colour puzzle: four colour indices, a target solution, four neighbour links and
 * its spawned quarter objects. A click asks the owning minigame to rotate it, which only works
 * after the minigame has set minigame at start.
 */
using UnityEngine;

[RequireComponent( typeof( BoxCollider ) )]
public class RotationDisc : MonoBehaviour
{
	[HideInInspector]
	public ColorDiscsMinigame		minigame;
	public RotationDisc[] neighbour = new RotationDisc[ 4 ];

	public int[]			colors = new int[ 4 ];
	public int[]			solution = new int[ 4 ];
	[HideInInspector]
	public GameObject[]		objects = new GameObject[ 4 ];

	


	
	

	private void InputClick()
	{
		if( minigame != null )
		{
			minigame.Rotate( this );
		}
	}
}
