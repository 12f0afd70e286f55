/*
 * Drives the sequence of targets in an archery round and sets up the scene. StartArchery enables
 * and selects ability 0 and shows the first target. A bullseye or plain hit switches off the
 * target's colliders and starts a one-second timer, after which Update hides that target and shows
 * the next. After max_arrows targets the round leaves aiming mode and ArcheryCompetition.Finish
 * scores it. Restart destroys and reloads the Archery and ArcheryHud prefabs through a coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Targets for one competition; ArcheryPlay.stages is indexed by
/// ArcheryCompetition.current_competition.
/// </summary>
[System.Serializable]
public class TargetStage
{
	public bool randomize;
	public TargetHit [] hits = new TargetHit [0];
}

public class ArcheryPlay : MonoBehaviour
{
	public TargetStage[] stages = new TargetStage [7];
	public EventAction prepare_archery;
	public AudioSource start_voice;

	public static ArcheryPlay manager;

	int stage;
	float activate_timer;
	TargetHit c_target;

	GameObject archery;
	GameObject hud;

	void StartArchery()
	{
		Abilities.ability_manager.abilities[0] = true;
		Abilities.SelectAbility(null, 0, false, false);
		ArcheryCompetition.StartArchery();

		c_target = GetNewTarget();
		c_target.MakeActive();
	}

	TargetHit GetNewTarget()
	{
		// Randomized stages pick any target, repeats allowed; fixed stages use hits[stage] in
		// order, so they need at least max_arrows entries.
		if (stages[ArcheryCompetition.current_competition].randomize)
		{
			int idx = Random.Range(0, stages[ArcheryCompetition.current_competition].hits.Length);
			return stages[ArcheryCompetition.current_competition].hits[idx];
		}
		else
			return stages[ArcheryCompetition.current_competition].hits[stage];
	}

	void Shoot()
	{
		c_target.DeactivateColliders();
		// One-second pause so the shot can be seen before the next target appears.
		activate_timer = 1;
	}

	void BullseyeHit()
	{
		Shoot();
		ArcheryCompetition.Bullseye();
	}

	void TargetHit()
	{
		Shoot();
		ArcheryCompetition.Hit();
	}

	void Update()
	{
		if (activate_timer > 0)
		{
			activate_timer -= Time.deltaTime;
			if (activate_timer <= 0)
			{
				c_target.Deactivate();
				stage ++;

				// With max_arrows 10, stages 0 to 9 each show a target, and the tenth timeout ends
				// the round.
				if (stage < ArcheryCompetition.max_arrows)
				{
					c_target = GetNewTarget();
					c_target.MakeActive();
				}
				else
				{
		    		Abilities.UnselectAbility();
					ArcheryMode.Set(false, true, false);

					ArcheryCompetition.Finish();
				}
			}
		}
	}

	void Awake()
	{
		InputHandler.Init();
		AudioManager.Init();
		DialogBox.Init();
		Savers.Init();
		GameStatics.Init();
		GameStaticsSaver.Init();
		Cursors.Init();

		Loading.game_active = true;

		manager = this;

		Camera.main.aspect = 4.0f / 3.0f;
		GameObjectsUtils.SetLayerForCamera(Camera.main, "Default");

		Object ar_prf = IOUtils.LoadResource("Archery");
		if (ar_prf != null)
			archery = Instantiate(ar_prf) as GameObject;

		ar_prf = IOUtils.LoadResource("ArcheryHud");
		if (ar_prf != null)
			hud = Instantiate(ar_prf) as GameObject;

		// When the MainTop prefab exists, the archery and HUD objects move from the Default layer
		// to the MainTop layer.
		Object prf = Resources.Load("MainTop");
		if (prf != null)
		{
			Instantiate(prf);

			int main_top_layer = LayerMask.NameToLayer("MainTop");
			GameObjectsUtils.DeepChangeLayer(archery, LayerMask.NameToLayer("Default"), main_top_layer);
			GameObjectsUtils.DeepChangeLayer(hud, LayerMask.NameToLayer("Default"), main_top_layer);
		}
	}

	IEnumerator RestartCo()
	{
		Destroy(archery);
		Destroy(hud);

		// Destroy takes effect at the end of the frame, and the Unity null check turns true after
		// that, so the loop waits before reloading.
		while (archery != null)
			yield return new WaitForSeconds(0.1f);

		Object tmp = IOUtils.LoadResource("Archery");
		if (tmp != null)
			archery = Instantiate(tmp) as GameObject;

		while (hud != null)
			yield return new WaitForSeconds(0.1f);

		tmp = IOUtils.LoadResource("ArcheryHud");
		if (tmp != null)
			hud = Instantiate(tmp) as GameObject;

		int main_top_layer = LayerMask.NameToLayer("MainTop");
		GameObjectsUtils.DeepChangeLayer(archery, LayerMask.NameToLayer("Default"), main_top_layer);
		GameObjectsUtils.DeepChangeLayer(hud, LayerMask.NameToLayer("Default"), main_top_layer);

		start_voice.gameObject.active = true;
		start_voice.Play();
	}
	
	void _Restart()
	{
		stage = 0;
		activate_timer = 0;

		if (c_target != null)
		{
			c_target.Deactivate();
			c_target = null;
		}

		StartCoroutine(RestartCo());
	}

	static public void PrepareArchery()
	{
		manager.prepare_archery.Action();
	}

	static public void Restart()
	{
		manager._Restart();
	}
}
