/*
 * On activation, loads the Quill prefab, reports cup to Archery.Win and switches itself off, so it
 * runs once per activation.
 */
using UnityEngine;

public class ArcheryWin : MonoBehaviour
{
	public int cup;

	void Start()
	{
		Object prf = IOUtils.LoadResource("Quill");
		if (prf != null)
			Instantiate(prf);
		Archery.Win(cup);
		gameObject.active = false;
	}
}
