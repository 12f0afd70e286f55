/*
 * On start, spawns the Quill resource if it loads, unlocks bio idx, then deactivates itself.
 */
using UnityEngine;

public class JournalBiosUnlock : MonoBehaviour 
{
	public int idx;

	private void Start()
	{
		Object go = IOUtils.LoadResource("Quill");
		if (go != null) 
		{
			Instantiate(go);
		}
		JournalManager.UnlockBios(idx);
		gameObject.active = false;
	}
}
