using UnityEngine;

/// <summary>
/// The journal, made once from the "Journal" resource and kept across scene loads until Uninit.
/// Its JournalBioPage children, in order, are the biographies; an unlocked one is stored as
/// "<profile>JournalBio<idx>" and only unlocked pages show.
/// </summary>
public class JournalManager : MonoBehaviour
{
	static GameObject journal = null;
	static JournalBioPage[] pages = new JournalBioPage[0];

	public static void Init()
	{
		if (journal != null)
			return;

		Object res = IOUtils.LoadResource("Journal");
		if (res == null)
			return;
		journal = (GameObject)Instantiate(res);
		DontDestroyOnLoad(journal);
		pages = journal.GetComponentsInChildren<JournalBioPage>(true);
		for (int i = 0; i < pages.Length; i++)
		{
			pages[i].unlocked = IOUtils.Exists(Profiles.GetCurrentProfileName() + "JournalBio" + i);
		}
		journal.SetActiveRecursively(false);
	}

	/// <summary>
	/// Bios 0 to MAX_BIOS - 1 are erased, loaded or not.
	/// </summary>
	const int MAX_BIOS = 20;

	public static void EraseData(string profile)
	{
		for (int i = 0; i < MAX_BIOS; i++)
		{
			IOUtils.Delete(profile + "JournalBio" + i);
		}
	}

	public static void Uninit()
	{
		if (journal != null)
			Destroy(journal);
		journal = null;
		pages = new JournalBioPage[0];
	}

	/// <summary>
	/// The HUD is hidden and other colliders are stacked off while the journal is open.
	/// </summary>
	public static void Open()
	{
		if (journal == null || journal.active)
			return;

		HudManager.EnableHud(false);
		CollidersUtils.UnignoreItems();
		CollidersUtils.StackCollidersDisable();
		journal.SetActiveRecursively(true);
		foreach (JournalBioPage page in pages)
		{
			page.gameObject.SetActiveRecursively(page.unlocked);
		}
	}

	public static void Close()
	{
		if (journal == null || !journal.active)
			return;

		journal.SetActiveRecursively(false);
		CollidersUtils.StackCollidersEnable();
		HudManager.EnableHud(true);
	}

	public static void UnlockBios(int idx)
	{
		Debug.Log("journal bio " + idx + " unlocked");
		IOUtils.Store(Profiles.GetCurrentProfileName() + "JournalBio" + idx, 1);
		if (idx >= 0 && idx < pages.Length)
			pages[idx].unlocked = true;
		HudManager.PlayNewJournalEntry();
	}
}
