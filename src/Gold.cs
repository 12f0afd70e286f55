/*
 * Keeps the gold amount and the cache count in a single static instance, set by the first Awake.
 * That Awake loads both values from the current profile and shows the amount in an attached
 * TextMesh. The static methods do nothing, or return 0, when no instance exists. Save stores both
 * values plus a marker key that Awake checks before reading.
 */
using UnityEngine;

public class Gold : MonoBehaviour 
{
	private const int MAX_GOLD_CACHES = 38;
	
	public static Gold gold;
	private TextMesh text_gold;
	private int gold_value = 10;
	private int gold_caches = 0;
	
	private void Awake()
	{
		if (gold == null)
		{
			gold = this;

			// Without the marker key, a new profile starts with 10 gold and no caches.
			if (IOUtils.Exists(Profiles.GetCurrentProfileName() + "Gold"))
			{
				gold_value = IOUtils.ReadInt(Profiles.GetCurrentProfileName() + "GoldValue");
				gold_caches = IOUtils.ReadInt(Profiles.GetCurrentProfileName() + "GoldCaches");
			}
			else
			{
				gold_value = 10;
				gold_caches = 0;
			}
			text_gold = GetComponent<TextMesh>();
			if (text_gold != null)
			{
				text_gold.text = gold_value.ToString();
			}
		}
	}
	private void _AddValue(int val)
	{
		gold_value += val;
		if (text_gold != null)
		{
			text_gold.text = gold_value.ToString();
		}
	}
	
	public static void Save()
	{
		if (gold == null) return;
		IOUtils.Store(Profiles.GetCurrentProfileName() + "GoldValue", gold.gold_value);
		IOUtils.Store(Profiles.GetCurrentProfileName() + "GoldCaches", gold.gold_caches);
		IOUtils.Store(Profiles.GetCurrentProfileName() + "Gold", 1);
	}
	
	public static void EraseData(string profile)
	{
		IOUtils.Delete(profile + "Gold");
		IOUtils.Delete(profile + "GoldValue");
		IOUtils.Delete(profile + "GoldCaches");
	}
	
	public static void AddGold(int val)
	{
		if (gold == null) return;
		gold._AddValue(val);
		// The 2500 achievement is reported on every gain or loss that leaves the total at or above
		// 2500.
		if (gold.gold_value >= 2500)
		{
			Achievements.Report(Achievements.ID.GOLD_2500);
		}
	}
	
	public static int GetGold()
	{
		if (gold == null) return 0;
		return gold.gold_value;
	}
	
	public static void AddGoldCache()
	{
		if (gold == null) return;
		gold.gold_caches++;
		// Exact equality means each cache achievement is reported once, when the count steps to 5,
		// 15 or 38.
		if (gold.gold_caches == 5)
		{
			Achievements.Report(Achievements.ID.GOLD_CACHE_5);
		}
		else if (gold.gold_caches == 15)
		{
			Achievements.Report(Achievements.ID.GOLD_CACHE_15);
		}
		else if (gold.gold_caches == MAX_GOLD_CACHES)
		{
			Achievements.Report(Achievements.ID.GOLD_CACHE_ALL);
		}
	}

	public static int GetGoldCaches()
	{
		if (gold == null) return 0;
		return gold.gold_caches;
	}
	
	public static int GetMaxGoldCaches()
	{
		return MAX_GOLD_CACHES;
	}
}
