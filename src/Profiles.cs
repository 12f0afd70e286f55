using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player profiles. The statics hold the names and the current profile, stored in PlayerPrefs
/// under "ProfileCount", "ProfileName<i>" and "CurrentProfile"; every saved key of a profile
/// starts with its name. The component drives the profile screen: the list (profile_shower) and
/// the name popup made from the "EnterName" resource.
/// </summary>
public class Profiles : MonoBehaviour
{
	public static int current_profile = -1;
	static List<string> profile_names = new List<string>();

	public ProfileShower profile_shower;
	EnterProfileName enter_name;

	/// <summary>
	/// The game mode chosen when the current profile was made; 0 is the normal mode.
	/// </summary>
	public static int difficulty
	{
		get
		{
			if (current_profile < 0)
				return 0;
			return IOUtils.ReadInt(GetCurrentProfileName() + "GameMode");
		}
	}

	public static void Init()
	{
		profile_names.Clear();
		int count = IOUtils.ReadInt("ProfileCount");
		for (int i = 0; i < count; i++)
		{
			profile_names.Add(IOUtils.ReadString("ProfileName" + i));
		}
		current_profile = IOUtils.Exists("CurrentProfile") ? IOUtils.ReadInt("CurrentProfile") : 0;
		if (current_profile >= count || current_profile < 0)
		{
			current_profile = count - 1;
		}
		Debug.Log("profiles " + count + " current " + GetCurrentProfileName());
	}

	static void Store()
	{
		IOUtils.Store("ProfileCount", profile_names.Count);
		for (int i = 0; i < profile_names.Count; i++)
		{
			IOUtils.Store("ProfileName" + i, profile_names[i]);
		}
		IOUtils.Store("CurrentProfile", current_profile);
	}

	public static int CountProfiles()
	{
		return profile_names.Count;
	}

	public static string GetProfileName(int index)
	{
		if (index < 0 || index >= profile_names.Count)
			return string.Empty;
		return profile_names[index];
	}

	/// <summary>
	/// Empty while there is no profile.
	/// </summary>
	public static string GetCurrentProfileName()
	{
		return GetProfileName(current_profile);
	}

	/// <summary>
	/// A first run has no profile, so the name popup opens at once.
	/// </summary>
	void Start()
	{
		if (CountProfiles() == 0)
		{
			CreateProfile();
		}
	}

	/// <summary>
	/// A click on the profile button of the menu opens the list.
	/// </summary>
	void InputClick()
	{
		if (profile_shower != null && !profile_shower.gameObject.active)
		{
			profile_shower.Show();
		}
	}

	public bool HasProfile(string name)
	{
		return profile_names.Contains(name);
	}

	/// <summary>
	/// The new profile becomes the current one.
	/// </summary>
	public void InsertProfile(string name)
	{
		Debug.Log("new profile " + name);
		profile_names.Add(name);
		current_profile = profile_names.Count - 1;
		Store();
	}

	public void ChangeProfile(int index)
	{
		if (index < 0 || index >= profile_names.Count)
			return;
		current_profile = index;
		IOUtils.Store("CurrentProfile", current_profile);
		if (profile_shower != null)
		{
			foreach (ProfileSelection selection in profile_shower.GetComponentsInChildren<ProfileSelection>())
			{
				selection.Refresh();
			}
		}
	}

	/// <summary>
	/// Erases the profile's saved data. The current profile stays the same one, or the one after
	/// it when it is the deleted one; with none left the name popup opens.
	/// </summary>
	public void DeleteProfile(int index)
	{
		if (index < 0 || index >= profile_names.Count)
			return;
		string name = profile_names[index];
		Debug.Log("delete profile " + name);
		AreaSpecific.EraseData(name);
		IOUtils.Delete(name + "GameMode");
		profile_names.RemoveAt(index);
		IOUtils.Delete("ProfileName" + profile_names.Count);
		if (current_profile > index || current_profile >= profile_names.Count)
		{
			current_profile--;
		}
		Store();
		if (profile_shower != null && profile_shower.gameObject.active)
		{
			profile_shower.Refresh();
		}
		if (profile_names.Count == 0)
		{
			CreateProfile();
		}
	}

	/// <summary>
	/// Opens the name popup, made once from the "EnterName" resource.
	/// </summary>
	public void CreateProfile()
	{
		if (enter_name == null)
		{
			Object res = IOUtils.LoadResource("EnterName");
			if (res == null)
				return;
			GameObject go = (GameObject)Instantiate(res);
			enter_name = go.GetComponent<EnterProfileName>();
		}
		if (enter_name != null && !enter_name.show_key)
		{
			enter_name.Show();
		}
	}

	public void ClosePopup()
	{
		if (enter_name != null && enter_name.show_key)
		{
			enter_name.Hide();
		}
	}

	public void HideProfiles()
	{
		if (profile_shower != null)
		{
			profile_shower.Hide();
		}
	}

	public void ShowKeyboard()
	{
		if (enter_name != null)
		{
			enter_name.ShowKeyboard();
		}
	}
}
