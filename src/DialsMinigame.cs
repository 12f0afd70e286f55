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
			// Compares raw local Euler z, so each target_angle must be given in the 0..360 range
			// Unity reports, within 1 degree.
			if ( Mathf.Abs( dial.transform.localEulerAngles.z - dial.target_angle ) > 1.0f )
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
