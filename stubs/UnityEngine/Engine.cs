// Stand-in for the Unity engine's player loop: the frame (Start, Update, coroutines, invokes,
// LateUpdate, OnGUI, destruction), the life cycle of objects as they turn active and inactive,
// messages, level loading and Instantiate. The host program (example/) drives it: it sets the
// scene and prefab builders that stand in for the engine's scene and prefab files, and calls Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Builds level n: the host's scene table.</summary>
		public static Action<int> SceneBuilder;
		/// <summary>Builds the prefab at a Resources path, or gives null: the host's prefab table.</summary>
		public static Func<string, GameObject> PrefabBuilder;
		/// <summary>How many errors the game has logged (Debug.LogError and exceptions).</summary>
		public static int errors;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> to_destroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int suspend, building_asset;
		static int pending_level = -1;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public Invocation(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
		}

		/// <summary>Forgets every object and pending call: a new start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			to_destroy.Clear();
			pending_level = -1;
			suspend = building_asset = errors = 0;
			Time.Reset();
			Random.seed = 1;
			Input.Reset();
			Resources.Reset();
			Application.loadedLevel = -1;
		}

		/// <summary>Builds a prefab (an asset: never active, copied by Instantiate).</summary>
		public static GameObject BuildAsset(Func<GameObject> build)
		{
			building_asset++;
			try { return build(); }
			finally { building_asset--; }
		}

		/// <summary>Loads a level now, as the player does at launch.</summary>
		public static void LoadLevel(int level)
		{
			pending_level = -1;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept && !go.destroyed) DestroyNow(go);
			Application.loadedLevel = level;
			suspend++;
			try { if (SceneBuilder != null) SceneBuilder(level); }
			finally { suspend--; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Activate(go);
			Debug.Log("Loaded level " + level);
			foreach (GameObject go in objects.ToArray())
				if (go.running) Send(go, "OnLevelWasLoaded", level, true, SendMessageOptions.DontRequireReceiver, false);
		}
		internal static void RequestLevel(int level) { pending_level = level; }

		/// <summary>Runs one frame of 1/30 s (scaled by Time.timeScale).</summary>
		public static void Step()
		{
			// Unlike Unity's player loop, a frame here never calls FixedUpdate or runs physics. It
			// calls Start, Update, coroutines, due invokes, LateUpdate and OnGUI, then carries out
			// due destructions and any requested level load.
			Time.Advance();
			Input.BeginFrame();
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start", null, false); }
			foreach (MonoBehaviour b in all)
				if (b.started && Runs(b)) Call(b, "Update", null, false);
			foreach (MonoBehaviour b in all)
			{
				if (b.destroyed || !b.gameObject.running) continue;
				foreach (Coroutine c in b.coroutines.ToArray())
					if (c.stepped_frame != Time.frameCount) c.Step();
				b.coroutines.RemoveAll(c => c.done);
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.time > Time.time || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (!i.target.destroyed && i.target.gameObject.running) Call(i.target, i.method, null, false);
			}
			foreach (MonoBehaviour b in all)
				if (b.started && Runs(b)) Call(b, "LateUpdate", null, false);
			// OnGUI is called once per frame here; Unity calls it once for each GUI event,
			// typically at least a layout and a repaint call each frame.
			foreach (MonoBehaviour b in all)
				if (b.started && Runs(b)) Call(b, "OnGUI", null, false);
			foreach (KeyValuePair<Object, float> d in to_destroy.ToArray())
			{
				if (d.Value > Time.time) continue;
				to_destroy.Remove(d);
				DestroyNow(d.Key);
			}
			if (pending_level >= 0) LoadLevel(pending_level);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.running; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.running)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>Brings the tree under go in line with its active state: Awake and OnEnable, or OnDisable.</summary>
		internal static void Activate(GameObject go)
		{
			if (suspend > 0 || go.asset || go.destroyed) return;
			bool run = go.activeInHierarchy;
			if (run != go.running)
			{
				go.running = run;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed || go.running != run) continue;
					if (run) Wake(b);
					else
					{
						if (b.enable_called) { b.enable_called = false; Call(b, "OnDisable", null, false); }
						foreach (Coroutine co in b.coroutines) co.done = true;
					}
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
			if (b.enabled && !b.enable_called && !b.destroyed && b.gameObject.running) { b.enable_called = true; Call(b, "OnEnable", null, false); }
		}

		internal static void Added(Component c)
		{
			if (suspend == 0 && c is MonoBehaviour && c.gameObject.running) Wake((MonoBehaviour)c);
		}

		internal static void EnabledChanged(Behaviour be)
		{
			MonoBehaviour b = be as MonoBehaviour;
			if (b == null || !b.gameObject.running || suspend > 0) return;
			if (b.enabled) Wake(b);
			else if (b.enable_called) { b.enable_called = false; Call(b, "OnDisable", null, false); }
		}

		internal static void Destroy(Object o, float t)
		{
			if ((object)o != null) to_destroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				go.running = false;
				go.transform.SetParentKeepLocal(null);
				objects.Remove(go);
				return;
			}
			MonoBehaviour b = o as MonoBehaviour;
			if (b != null)
			{
				if (b.enable_called) { b.enable_called = false; Call(b, "OnDisable", null, false); }
				if (b.awoken) Call(b, "OnDestroy", null, false);
				foreach (Coroutine c in b.coroutines) c.done = true;
				invokes.RemoveAll(i => i.target == b);
			}
			o.destroyed = true;
			Component comp = o as Component;
			if (comp != null && !(comp is Transform)) comp.gameObject.components.Remove(comp);
		}

		internal static Object[] FindAll(Type t, bool inactive)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed || (!inactive && !go.activeInHierarchy)) continue;
				if (t.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && t.IsInstanceOfType(c)) list.Add(c);
			}
			Array a = Array.CreateInstance(t, list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
			return (Object[])a;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message method by name; gives false when the behaviour has none.</summary>
		internal static bool Call(MonoBehaviour b, string name, object value, bool has_value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
				object r = m.Invoke(b, args);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			catch (ArgumentException e) { Debug.LogError(name + ": " + e.Message); }
			return true;
		}

		internal static void Send(GameObject go, string method, object value, bool has_value, SendMessageOptions o, bool broadcast)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			if (!SendTo(go, method, value, has_value, broadcast) && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver! (" + go.name + ")");
		}

		static bool SendTo(GameObject go, string method, object value, bool has_value, bool broadcast)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Call((MonoBehaviour)c, method, value, has_value)) found = true;
			if (broadcast)
				foreach (Transform t in go.transform.children.ToArray())
					if (t.gameObject.activeInHierarchy && SendTo(t.gameObject, method, value, has_value, true)) found = true;
			return found;
		}
	}

	/// <summary>Instantiate: a deep copy of an object tree, references inside the tree pointing at the copies.</summary>
	static class Cloner
	{
		internal static Object Clone(Object original)
		{
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			Dictionary<object, object> map = new Dictionary<object, object>();
			Engine.suspend++;
			GameObject copy;
			try
			{
				int asset = Engine.building_asset;
				Engine.building_asset = 0;
				copy = CopyTree(go, null, map);
				Engine.building_asset = asset;
				foreach (KeyValuePair<object, object> p in map)
					if (p.Key is Component && !(p.Key is Transform))
					{
						CopyFields(p.Key, p.Value, p.Key.GetType(), map);
						FillSerialized(p.Value, 0);
					}
			}
			finally { Engine.suspend--; }
			copy.name = go.name + "(Clone)";
			copy.transform.localPosition = go.transform.position;
			Engine.Activate(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject go, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(go.name);
			map[go] = copy;
			map[go.transform] = copy.transform;
			copy.layer = go.layer;
			copy.tag = go.tag;
			copy.self_active = go.self_active;
			copy.transform.SetParentKeepLocal(parent);
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localScale = go.transform.localScale;
			copy.transform.localEulerAngles = go.transform.localEulerAngles;
			foreach (Component c in go.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform t in go.transform.children) CopyTree(t.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			bool engine = type.Namespace == "UnityEngine";
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Behaviour)) { ((Behaviour)to).enabled = ((Behaviour)from).enabled; break; }
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = engine || Serialized(f);
					if (!serialized || f.IsInitOnly) continue;
					object v;
					if (CopyValue(f.GetValue(from), f.FieldType, map, out v)) f.SetValue(to, v);
				}
			}
		}

		static bool Serialized(FieldInfo f) { return (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false); }

		/// <summary>As the engine's serializer leaves them: no serialized array, list or plain serializable object is null.</summary>
		internal static void FillSerialized(object o, int depth)
		{
			if (depth > 7 || o.GetType().Namespace == "UnityEngine") return;
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f) || f.IsInitOnly || f.GetValue(o) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.Namespace == null)
					{
						object n = New(ft);
						FillSerialized(n, depth + 1);
						f.SetValue(o, n);
					}
				}
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		static bool CopyValue(object v, Type type, Dictionary<object, object> map, out object result)
		{
			result = v;
			if (v == null || v is string || type.IsPrimitive || type.IsEnum || v is ValueType) return true;
			if (v is Object)
			{
				object m;
				if (map.TryGetValue(v, out m)) result = m;
				return true;
			}
			if (v is Array)
			{
				Array a = (Array)v;
				Array na = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (CopyValue(a.GetValue(i), type.GetElementType(), map, out e)) na.SetValue(e, i);
				}
				result = na;
				return true;
			}
			if (v is IList && type.IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(type);
				Type et = type.GetGenericArguments()[0];
				foreach (object e in (IList)v)
				{
					object ne;
					nl.Add(CopyValue(e, et, map, out ne) ? ne : null);
				}
				result = nl;
				return true;
			}
			if (type.IsSerializable && !(v is Delegate))
			{
				// The copy takes the value's runtime type, so a subclass stored in a field of its
				// base type stays a subclass; Unity's serializer, without SerializeReference,
				// rebuilds a plain serializable field as its declared type.
				object n = New(v.GetType());
				CopyFields(v, n, v.GetType(), map);
				result = n;
				return true;
			}
			return false;
		}
	}
}
