using UnityEngine;

// ItemUsage contains how many times the item with id "idx" can still be used
// The root container is preloaded from the Resources folder
// and it is saved between different scenes

public class ItemUsage : MonoBehaviour
{
	public int count = 0;
	
	static GameObject usage_root = null;	
	
	//Returns true if the item can be removed from the inventory
	//false if else
	public static bool Use(int idx)
	{
		// With no usage data loaded or no entry for idx, an item counts as single-use and can be
		// removed.
		if(usage_root == null)
		{
			return true;
		}
		if(idx < 0 || idx >= usage_root.transform.GetChildCount())
		{
			return true;
		}
		
		ItemUsage usage_script = usage_root.transform.GetChild(idx).GetComponent<ItemUsage>();
		if(usage_script == null)
		{
			return true;
		}
		
		usage_script.count--;
		// A count starting at 0 or below makes the first use remove the item; 3 allows three uses.
		if(usage_script.count <= 0)
			{
				return true;
			}
		return false;		
	}
	
	public static void Init()
	{
		if(usage_root == null)
		{
			Object res = Resources.Load("ItemUsage");
			if(res != null)
			{
				usage_root = (GameObject)Instantiate(res);
				// This survives scene loads so counts persist; Uninit is the only place it is
				// destroyed.
				GameObject.DontDestroyOnLoad(usage_root);
				if(IOUtils.Exists( Profiles.GetCurrentProfileName() + "ItemUsage"))
				{
					int count = IOUtils.ReadInt( Profiles.GetCurrentProfileName() + "ItemUsage");				
					// If the file holds more entries than the prefab has children, the saved data
					// is dropped and prefab defaults stay. Fewer entries load by position.
					if(count > usage_root.transform.GetChildCount())
					{
						// saved configuration has a different number of childs
						EraseData(Profiles.GetCurrentProfileName());						
					}else
					{
						for(int i = 0; i < count; i++)
						{
							int item_count = IOUtils.ReadInt( Profiles.GetCurrentProfileName() + "ItemUsage" + i);
							ItemUsage usage_script = usage_root.transform.GetChild(i).GetComponent<ItemUsage>();
							if(usage_script != null)
							{
								usage_script.count = item_count;
							}
						}
					}
				}
			}
		}
	}
	
	// unloads the prefab
	public static void Uninit()
	{
		if(usage_root == null)
		{
			return;
		}
		Destroy(usage_root);
		usage_root = null;		
	}
	
	public static void Save()
	{
		if(usage_root == null)
		{
			return;
		}
		// Save keys are the profile name + "ItemUsage" for the count, with the child index
		// appended for each entry.
		IOUtils.Store( Profiles.GetCurrentProfileName() + "ItemUsage", usage_root.transform.GetChildCount());
		for(int i = 0; i < usage_root.transform.GetChildCount(); i++)
		{
			ItemUsage usage_script = usage_root.transform.GetChild(i).GetComponent<ItemUsage>();
			if(usage_script != null)
			{
				IOUtils.Store( Profiles.GetCurrentProfileName() + "ItemUsage"+ i, usage_script.count);
			}
		}
		
	}
	
	public static void EraseData(string profile)
	{		
		if(IOUtils.Exists(profile + "ItemUsage"))
		{
			int count = IOUtils.ReadInt(profile + "ItemUsage");
			// This relies on the stored count to find the per-item keys, so it must be written
			// before those keys.
			for(int i = 0; i < count; i++)
			{
				IOUtils.Delete(profile + "ItemUsage" + i);
			}				
			IOUtils.Delete(profile + "ItemUsage");
		}
	}
}
