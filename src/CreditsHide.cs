/*
 * Button that hides the first Credits found in the scene at Awake; if none was found, pressing
 * does nothing.
 */
using UnityEngine;

public class CreditsHide : Button
{
	private Credits credits;

	void Awake()
	{
		credits = (Credits)Object.FindObjectOfType( typeof( Credits ) );
	}

	protected override void Action()
	{
		if( credits != null )
		{
			credits.HideCredits();
		}
	}


}
