using UnityEngine;

/// <summary>
/// Kinds of sound; each kind plays at its own volume from Options.
/// </summary>
public class GameSound
{
	public enum SoundType
	{
		SoundType_FX,
		SoundType_Music,
		SoundType_Dialog
	}
}
