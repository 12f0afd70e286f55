using UnityEngine;

public class DialsMinigame : Minigame
{
	private Dial[] dials = new Dial[0];

	protected override void MinigameStart()
	{
		dials = GetComponentsInChildren<Dial>();
		foreach ( Dial dial in dials )
		{
			dial.minigame = this;
		}

		DialsHandle handle = GetComponentInChildren<DialsHandle>();
		handle.minigame = this;
	}

	public bool CheckFinish()
	{
		bool finish = true;

		foreach ( Dial dial in dials )
		{
			// Compares local Euler z with target_angle the short way round, within 1 degree, so a
			// dial at 0 that Unity reports just under 360 still matches a target of 0.
			if ( Mathf.Abs( MathUtils.CorrectAngle( dial.transform.localEulerAngles.z - dial.target_angle + 180 ) - 180 ) > 1.0f )
			{
				finish = false;
				break;
			}
		}

		if ( finish )
		{
			foreach ( Dial dial in dials )
			{
				// Locks every dial once solved so that it can no longer be turned.
				dial.available = false;
			}

			finished = true;
			galdevexAndroid.showInterstitial(galdevexAndroid.AdSposts.postMG_adSpot);
			galdevexAndroid.needInterstiatialAfterAquisition = true;
		}

		return finish;
	}

	protected override void MinigameClose()
	{

	}

	protected override void MinigameSkip()
	{

	}
}
