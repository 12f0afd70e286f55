/*
 * Holds only an unlocked flag for a journal bio page.
 */
using UnityEngine;

public class JournalBioPage : MonoBehaviour 
{
	public bool unlocked = false;
}
