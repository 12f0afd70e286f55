/*
 * Area subclass that initializes the save, journal, achievement and fly systems, spawns one yellow
 * fly after a difficulty-dependent delay, and offers small public methods that forward to the
 * gold, hint, poster, journal and archery handlers.
 */
using UnityEngine;

public class AreaSpecific : Area 
{
	private const float FLY_NORMAL_TIMER   = 20f;
	private const float FLY_ADVANCED_TIMER = 60f;

	private float fly_timer = 0f;
	public bool has_flies = true;

	void Start () 
	{
	}

	protected override void Init() 
	{
		Savers.Init();
		JournalManager.Init();
		Achievements.Init();

		YellowFly.Init();
		// Difficulty 0 waits 20 seconds before the fly appears; any other difficulty waits 60.
		if (Profiles.difficulty == 0) fly_timer = FLY_NORMAL_TIMER;
		else fly_timer = FLY_ADVANCED_TIMER;
	}

	protected override void AreaUpdate()
	{
		if (fly_timer > 0)
		{
			fly_timer -= Time.deltaTime;
			// This fires once: after the timer crosses zero the outer check stays false, so each
			// Init spawns only one fly.
			if (fly_timer <= 0)
			{
				Object prefab = Resources.Load("YellowFly");
				GameObject go = (GameObject)Object.Instantiate(prefab);

				Vector3 pos = go.transform.localPosition;
				pos.x = Random.Range(-100f, 100f);
				pos.y = Random.Range(-60f, 90f);
				go.transform.localPosition = pos;
			}
		}		
	}
	
	public static void UninitGame()
	{
		JournalManager.Uninit();
	}
	
	public static void EraseData(string profile)
	{
		Savers.EraseData(profile);
	}

	public void AddPoster()
	{
		Posters.AddPoster();
		Object res = IOUtils.LoadResource("Poster");
		if (res != null) Instantiate(res);
	}
	
	public void CollectJar()
	{
		JarHint.CollectJar();
	}
	
	public void AddGold()
	{
		Gold.AddGold(10);
	}
	
	public void FindGoldCache()
	{
		Gold.AddGoldCache();
		// Finding a cache counts toward the cache achievements and also pays 10 gold.
		Gold.AddGold(10);
	}

	public void LeaveArchery()
	{
		Abilities.UnselectAbility();
		ArcheryMode.Set(false, true, false);
	}

	public void OpenJournal()
	{
		JournalManager.Open();
	}

	public void SpendGold()
	{
		Gold.AddGold(-10);
	}
}
