/*
 * Button that opens the assigned Credits when pressed; a null reference makes it do nothing.
 */
using UnityEngine;

public class ShowCredits : Button
{
	public Credits credits;

	protected override void Action()
	{
		if( credits != null )
		{
			credits.ShowCredits();
		}
	}
}
