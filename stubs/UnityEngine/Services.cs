// Stand-in for the Unity engine's services: time, input (fed by the host), the application and
// screen, the log, saved preferences (a text file in the working folder), resources (text files
// under Resources/ and the host's prefabs), GUI calls (nothing is drawn), the on-screen keyboard,
// and the bridge to the Java side (the stand-in Java classes in stubs/Java, by their Java names).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None, HideInHierarchy, HideInInspector, DontSave, NotEditable, HideAndDontSave }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum SystemLanguage { English }
	public enum KeyCode { None, Escape = 27, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Time
	{
		public const float FRAME = 1f / 30f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts exactly FRAME seconds scaled by timeScale, and realtimeSinceStartup
		/// grows by FRAME each frame, unlike Unity, which measures the real length of each frame.
		/// </summary>
		public static float deltaTime { get { return FRAME * timeScale; } }
		public static int frameCount { get; private set; }
		internal static void Advance() { frameCount++; time += deltaTime; realtimeSinceStartup += FRAME; }
		internal static void Reset() { time = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
		public float deltaTime;
	}

	/// <summary>The host feeds touches and keys through Feed*; they last one frame. The mouse is never pressed.</summary>
	public static class Input
	{
		static Touch[] next_touches = new Touch[0], frame_touches = new Touch[0];
		static readonly HashSet<KeyCode> next_keys = new HashSet<KeyCode>(), frame_keys = new HashSet<KeyCode>();

		public static void FeedTouches(params Touch[] touches) { next_touches = touches; }
		public static void FeedKeyUp(KeyCode key) { next_keys.Add(key); }

		internal static void BeginFrame()
		{
			frame_touches = next_touches;
			next_touches = new Touch[0];
			frame_keys.Clear();
			frame_keys.UnionWith(next_keys);
			next_keys.Clear();
		}
		internal static void Reset() { next_touches = frame_touches = new Touch[0]; next_keys.Clear(); frame_keys.Clear(); }

		public static int touchCount { get { return frame_touches.Length; } }
		public static Touch GetTouch(int i) { return frame_touches[i]; }
		public static Touch[] touches { get { return (Touch[])frame_touches.Clone(); } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int b) { return false; }
		public static bool GetMouseButtonDown(int b) { return false; }
		public static bool GetMouseButtonUp(int b) { return false; }
		public static bool GetKeyUp(KeyCode k) { return frame_keys.Contains(k); }
		/// <summary>
		/// Every axis always reads 0 here, while Unity returns the current value of the named input
		/// axis.
		/// </summary>
		public static float GetAxis(string axis) { return 0; }
		public static bool multiTouchEnabled = true;
	}

	/// <summary>The on-screen keyboard; the host's "type" command gives it its text.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard current;
		public string text;
		public bool active = true, done, wasCanceled;
		public static bool hideInput;
		public static TouchScreenKeyboard Open(string text) { current = new TouchScreenKeyboard(); current.text = text; return current; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) { return Open(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection) { return Open(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline) { return Open(text); }
		/// <summary>The player types: the open keyboard takes the text and closes.</summary>
		public static void Type(string text)
		{
			if (current == null || !current.active) { Debug.Log("no keyboard is open"); return; }
			current.text = text;
			current.done = true;
			current.active = false;
		}
	}
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// The name is built from the level number, while Unity returns the loaded scene's own
		/// name.
		/// </summary>
		public static string loadedLevelName { get { return "Level" + loadedLevel; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isLoadingLevel { get { return false; } }
		/// <summary>
		/// Always English here, whereas Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static void LoadLevel(int level) { Engine.RequestLevel(level); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1024 by 768, unlike Unity, which gives the real window or
		/// display size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.errors++; Console.WriteLine("ERROR: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	/// <summary>Keys are kept in a plain text file in the working folder, one "key\ttype\tvalue" a line.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> All()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] f = line.Split(new[] { '\t' }, 3);
					if (f.Length < 3) continue;
					string v = f[2].Replace("\\n", "\n").Replace("\\\\", "\\");
					values[f[0]] = f[1] == "i" ? (object)int.Parse(v) : f[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
				}
			return values;
		}
		static void Write()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in values)
			{
				string t = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string v = Convert.ToString(p.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n");
				lines.Add(p.Key + "\t" + t + "\t" + v);
			}
			File.WriteAllLines(path, lines);
		}
		/// <summary>Reads the file again, as a new start of the program does.</summary>
		public static void Reload() { values = null; }
		public static IEnumerable<KeyValuePair<string, object>> Entries() { return All(); }

		/// <summary>
		/// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetInt(string k, int v) { All()[k] = v; Write(); }
		public static void SetFloat(string k, float v) { All()[k] = v; Write(); }
		public static void SetString(string k, string v) { All()[k] = v; Write(); }
		public static int GetInt(string k) { return GetInt(k, 0); }
		public static int GetInt(string k, int d) { object v; return All().TryGetValue(k, out v) && v is int ? (int)v : d; }
		public static float GetFloat(string k) { return GetFloat(k, 0); }
		public static float GetFloat(string k, float d) { object v; return All().TryGetValue(k, out v) && v is float ? (float)v : d; }
		public static string GetString(string k) { return GetString(k, ""); }
		public static string GetString(string k, string d) { object v; return All().TryGetValue(k, out v) && v is string ? (string)v : d; }
		public static bool HasKey(string k) { return All().ContainsKey(k); }
		public static void DeleteKey(string k) { if (All().Remove(k)) Write(); }
	}

	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal static void Reset() { loaded.Clear(); }

		/// <summary>A text file under Resources/ gives a TextAsset, a prefab of the host's table its object, else null.</summary>
		public static Object Load(string path)
		{
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			foreach (string ext in new[] { ".txt", ".bytes", ".csv" })
			{
				string file = Path.Combine(root, path + ext);
				if (!File.Exists(file)) continue;
				TextAsset t = new TextAsset();
				t.name = Path.GetFileName(path);
				t.text = File.ReadAllText(file);
				o = t;
			}
			if (o == null && Engine.PrefabBuilder != null) o = Engine.PrefabBuilder(path);
			loaded[path] = o;
			return o;
		}
		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}
		public static Object[] FindObjectsOfTypeAll(Type t) { return Engine.FindAll(t, true); }
		/// <summary>
		/// Does nothing here, while Unity frees assets that are no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static void DrawTextureWithTexCoords(Rect r, Texture t, Rect coords) { }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		internal Type type;
		public AndroidJavaObject(object target) { this.target = target; type = target == null ? null : target.GetType(); }
		protected AndroidJavaObject() { }
		public void Dispose() { }

		MemberInfo Member(string name)
		{
			if (type == null) throw new Exception("no Java class");
			MemberInfo[] m = type.GetMember(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
			if (m.Length == 0) throw new Exception("no Java member " + type.FullName + "." + name);
			return m[0];
		}
		object Invoke(string name, object[] args)
		{
			for (int i = 0; i < args.Length; i++)
				if (args[i] is AndroidJavaObject) args[i] = ((AndroidJavaObject)args[i]).target;
			MethodInfo m = (MethodInfo)Member(name);
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}
		static T As<T>(object v) { return typeof(T) == typeof(AndroidJavaObject) && !(v is AndroidJavaObject) ? (T)(object)new AndroidJavaObject(v) : (T)v; }

		public void CallStatic(string name, params object[] args) { Invoke(name, args); }
		public T CallStatic<T>(string name, params object[] args) { return As<T>(Invoke(name, args)); }
		public void Call(string name, params object[] args) { Invoke(name, args); }
		public T Call<T>(string name, params object[] args) { return As<T>(Invoke(name, args)); }
		public T GetStatic<T>(string name)
		{
			MemberInfo m = Member(name);
			object v = m is FieldInfo ? ((FieldInfo)m).GetValue(null) : ((PropertyInfo)m).GetValue(null);
			return As<T>(v);
		}
	}

	/// <summary>Reaches the stand-in Java class whose C# full name is the Java name.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string name)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType(name.Trim());
			if (type == null) Debug.Log("AndroidJavaClass: no Java class " + name);
		}
	}
}
