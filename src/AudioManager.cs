using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays clips on a pool of AudioSources kept on one object across scene loads. Each source plays at
/// the Options volume of its sound type, and only one music clip plays at a time.
/// </summary>
public class AudioManager : MonoBehaviour
{
	static AudioManager manager = null;

	List<AudioSource> sources = new List<AudioSource>();
	List<GameSound.SoundType> types = new List<GameSound.SoundType>();

	public static void Init()
	{
		if (manager != null)
			return;

		GameObject go = new GameObject("AudioManager");
		DontDestroyOnLoad(go);
		manager = go.AddComponent<AudioManager>();
	}

	static float Volume(GameSound.SoundType type)
	{
		switch (type)
		{
		case GameSound.SoundType.SoundType_Music:
			return Options.music_volume;
		case GameSound.SoundType.SoundType_Dialog:
			return Options.voice_volume;
		}
		return Options.sfx_volume;
	}

	/// <summary>
	/// A null clip is ignored. A new music clip stops the music that was playing.
	/// </summary>
	public static void PlayClip(AudioClip clip, GameSound.SoundType type, bool loop = false)
	{
		if (clip == null)
			return;
		Init();
		manager._PlayClip(clip, type, loop);
	}

	void _PlayClip(AudioClip clip, GameSound.SoundType type, bool loop)
	{
		AudioSource source = null;
		for (int i = 0; i < sources.Count; i++)
		{
			if (type == GameSound.SoundType.SoundType_Music && types[i] == type)
			{
				sources[i].Stop();
			}
			if (source == null && !sources[i].isPlaying)
			{
				source = sources[i];
				types[i] = type;
			}
		}
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			sources.Add(source);
			types.Add(type);
		}
		source.clip = clip;
		source.loop = loop;
		source.volume = Volume(type);
		source.Play();
	}

	public static void StopClip(AudioClip clip)
	{
		if (clip == null || manager == null)
			return;
		foreach (AudioSource source in manager.sources)
		{
			if (source.clip == clip)
			{
				source.Stop();
			}
		}
	}

	public static bool IsPlaying(AudioClip clip)
	{
		if (clip == null || manager == null)
			return false;
		foreach (AudioSource source in manager.sources)
		{
			if (source.clip == clip && source.isPlaying)
			{
				return true;
			}
		}
		return false;
	}

	void Update()
	{
		// Volumes follow the Options sliders while clips play.
		for (int i = 0; i < sources.Count; i++)
		{
			sources[i].volume = Volume(types[i]);
		}
	}
}
