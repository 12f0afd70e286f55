/*
 * Variant of AreaEmpty whose Init hook does nothing, so it skips the base log line.
 */
using UnityEngine;

public class AreaEmptySpecific : AreaEmpty
{
	protected override void Init()
	{
	
	}
}
