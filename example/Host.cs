// The host: it does what the engine's player does. It loads scene 0, runs the frames, and turns
// the player's typed commands into touches, typed text and keys. Its scene and prefab tables
// (Scenes.cs) stand in for the engine's scene and prefab files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	static int finger;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			Run(line);
		}
		Quit();
	}

	/// <summary>The player closes the game: every object hears OnApplicationQuit, as from the engine.</summary>
	public static void Quit()
	{
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			if (go.transform.parent == null) go.BroadcastMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>A new start of the player: scene 0 loads and the first frames run.</summary>
	public static void Start()
	{
		Engine.Reset();
		PlayerPrefs.Reload();
		Engine.SceneBuilder = Scenes.Build;
		Engine.PrefabBuilder = Scenes.BuildPrefab;
		Engine.LoadLevel(0);
		Frames(1);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Step();
	}

	public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / Time.FRAME)); }

	/// <summary>Runs one typed command; what it prints goes to standard output.</summary>
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "tap": Touch(arg, arg, 0); break;
			case "hold":
				int cut = arg.LastIndexOf(' ');
				Touch(arg.Substring(0, cut), arg.Substring(0, cut), float.Parse(arg.Substring(cut + 1), CultureInfo.InvariantCulture));
				break;
			case "drag":
				int sp = arg.LastIndexOf(' ');
				Touch(arg.Substring(0, sp), arg.Substring(sp + 1), 0.3f);
				break;
			case "type": TouchScreenKeyboard.Type(arg); Frames(2); break;
			case "key":
				if (arg == "escape") Input.FeedKeyUp(KeyCode.Escape);
				Frames(2);
				break;
			case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
			case "look": Console.Write(Look()); break;
			case "prefs":
				foreach (KeyValuePair<string, object> p in PlayerPrefs.Entries()) Console.WriteLine(p.Key + " = " + p.Value);
				break;
			case "scene": Application.LoadLevel(int.Parse(arg)); Frames(2); break;
			case "quit": Quit(); break;
			default: Console.WriteLine("commands: tap NAME, hold NAME SECONDS, drag NAME TARGET, type TEXT, key escape, wait SECONDS, look, prefs, scene N, quit"); break;
		}
	}

	/// <summary>The screen point where a player touches an object: the centre of its collider, seen by the camera drawing its layer.</summary>
	public static Vector3? ScreenPoint(string name)
	{
		string[] xy = name.Split(',');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			return new Vector3(x, y, 0);
		GameObject go = Find(name);
		if (go == null) { Console.WriteLine("nothing called " + name + " is on the screen"); return null; }
		Collider c = go.collider;
		Vector3 world = c != null && c.enabled ? c.bounds.center : go.transform.position;
		Camera cam = null;
		foreach (Camera k in Camera.allCameras)
			if (k.Sees(go.layer)) cam = k;
		if (cam == null) { Console.WriteLine("no camera draws " + name); return null; }
		Vector3 p = cam.WorldToScreenPoint(world);
		p.z = 0;
		return p;
	}

	/// <summary>
	/// The active object called NAME, or showing the text NAME, the one with an enabled collider
	/// first; "NAME/CHILD" goes on to a child of it.
	/// </summary>
	public static GameObject Find(string name)
	{
		string[] path = name.Split(new[] { '/' }, 2);
		GameObject any = null;
		foreach (Transform t in (Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			TextMesh text = t.GetComponent<TextMesh>();
			if (t.name != path[0] && (text == null || text.text != path[0])) continue;
			Transform found = path.Length > 1 ? t.Find(path[1]) : t;
			if (found == null || !found.gameObject.activeInHierarchy) continue;
			if (found.collider != null && found.collider.enabled) return found.gameObject;
			if (any == null) any = found.gameObject;
		}
		return any;
	}

	static void Touch(string from, string to, float seconds)
	{
		Vector3? a = ScreenPoint(from), b = ScreenPoint(to);
		if (a == null || b == null) return;
		finger++;
		Feed(a.Value, Vector2.zero, TouchPhase.Began);
		int frames = (int)Math.Ceiling(seconds / Time.FRAME);
		Vector3 last = a.Value;
		for (int i = 1; i <= frames; i++)
		{
			Vector3 p = a.Value + (b.Value - a.Value) * ((float)i / frames);
			Feed(p, p - last, p == last ? TouchPhase.Stationary : TouchPhase.Moved);
			last = p;
		}
		Feed(b.Value, Vector2.zero, TouchPhase.Ended);
		Frames(3);
	}

	static void Feed(Vector3 p, Vector2 delta, TouchPhase phase)
	{
		UnityEngine.Touch t = new UnityEngine.Touch();
		t.fingerId = finger;
		t.position = p;
		t.deltaPosition = delta;
		t.phase = phase;
		t.tapCount = 1;
		Input.FeedTouches(t);
		Engine.Step();
	}

	/// <summary>What the screen shows: each active object that draws something, with its text and sprite animation.</summary>
	public static string Look()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			if (go.transform.parent == null) Look(go, 0, sb);
		return sb.ToString();
	}

	/// <summary>Whether a camera that draws the object's layer has it in view.</summary>
	static bool OnScreen(GameObject go)
	{
		foreach (Camera c in Camera.allCameras)
			if (c.Sees(go.layer) && c.pixelRect.Contains(c.WorldToScreenPoint(go.transform.position))) return true;
		return false;
	}

	static void Look(GameObject go, int depth, StringBuilder sb)
	{
		if (!go.activeInHierarchy) return;
		TextMesh text = go.GetComponent<TextMesh>();
		Renderer r = go.renderer;
		PackedSprite sprite = go.GetComponent<PackedSprite>();
		bool tap = go.collider != null && go.collider.enabled;
		bool draws = r != null && r.enabled && OnScreen(go);
		if (draws)
		{
			sb.Append(new string(' ', depth * 2)).Append(go.name);
			if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text.Replace("\n", " ")).Append('"');
			if (sprite != null && sprite.IsAnimating()) sb.Append(" [animating]");
			if (go.transform.localEulerAngles.z != 0) sb.Append(" turned ").Append(go.transform.localEulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture));
			if (tap) sb.Append(" (tap)");
			sb.Append('\n');
		}
		foreach (Transform t in go.transform) Look(t.gameObject, draws ? depth + 1 : depth, sb);
	}
}
