/*
 * Button that opens or closes the objectives panel.
 */
using System;
using UnityEngine;

public class ObjectivesButton : Button
{
	protected override void Action ()
	{
		Objectives.Toggle ();
	}
}
