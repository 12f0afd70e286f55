/*
 * Serializable list of audio clips, empty by default, that can be edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class InteractionSound {
	public AudioClip[] clips = new AudioClip[0];
}
