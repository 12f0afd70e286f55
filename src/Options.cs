/*
 * Volume settings panel with three sliders, plus its close and open buttons. The static volumes
 * start at 0.7 and are replaced by stored values in Init. Show loads them into the sliders, and
 * Hide reads them back and stores them. While the panel is open, the stack colliders and pinch
 * zoom are turned off, and Hide turns both back on.
 */
using System;
using UnityEngine;

public class HideOptions : Button
{
	Options options;

	protected override void OnAwake ()
	{
		options = (Options)FindObjectOfType (typeof(Options));
	}
	
	protected override void Action ()
	{
		if (options != null) {
			options.Hide();
		}
	}
}

public class Options : MonoBehaviour
{
	public SlideBar sfx;
	public SlideBar music;
	public SlideBar voice;

	#region default values
	public static float sfx_volume = 0.7f;
	public static float music_volume = 0.7f;
	public static float voice_volume = 0.7f;
	#endregion

	#region static
	public static void Init ()
	{
		// A volume is only read if it has been stored before, so the default stays for a new
		// install.
		if (IOUtils.Exists("VolumeSFX")) {
			sfx_volume = IOUtils.ReadFloat("VolumeSFX");
		}
		if (IOUtils.Exists("VolumeMusic")) {
			music_volume = IOUtils.ReadFloat("VolumeMusic");
		}
		if (IOUtils.Exists("VolumeVoice")) {
			voice_volume = IOUtils.ReadFloat("VolumeVoice");
		}
	}
	#endregion

	public void Show ()
	{
		CollidersUtils.UnignoreItems ();
		CollidersUtils.AddIgnoreTree (gameObject);
		CollidersUtils.StackCollidersDisable ();
		gameObject.SetActiveRecursively (true);
		if (sfx != null) {
			sfx.Set(sfx_volume);
		}
		if (music != null) {
			music.Set(music_volume);
		}
		if (voice != null) {
			voice.Set(voice_volume);
		}
		PinchZoom.EnablePinch (false);
	}
	
	public void Hide ()
	{
		PinchZoom.EnablePinch (true);
		if (sfx != null) {
			sfx_volume = sfx.Get();
		}
		if (music != null) {
			music_volume = music.Get();
		}
		if (voice != null) {
			voice_volume = voice.Get();
		}
		// The values are read from the sliders before the panel is turned off.
		gameObject.SetActiveRecursively (false);
		CollidersUtils.StackCollidersEnable ();
		IOUtils.Store ("VolumeSFX", sfx_volume);
		IOUtils.Store ("VolumeMusic", music_volume);
		IOUtils.Store ("VolumeVoice", voice_volume);
	}

}

public class ShowOptions : Button
{
	public Options options;
	protected override void Action ()
	{
		// Finds the panel in the scene, or else creates it from the "Options" resource, and keeps
		// it for later presses.
		if (options == null) {
			options = (Options)FindObjectOfType(typeof(Options));
			if(options==null)
			{
				UnityEngine.Object obj = IOUtils.LoadResource("Options");
				if (obj != null)
				{
					GameObject prefab = (GameObject) GameObject.Instantiate(obj);
					options = prefab.GetComponent<Options>();
				}
			}
		}
		options.Show ();
	}
}
