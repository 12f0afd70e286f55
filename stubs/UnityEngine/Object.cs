// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with the life cycle, messages, coroutines and invokes that the
// game's scripts rely on. The frame loop itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string object_name;
		public HideFlags hideFlags;

		public virtual string name { get { return object_name; } set { object_name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		/// <summary>
		/// The id is the runtime hash of the reference, which need not be unique, unlike Unity's
		/// instance IDs.
		/// </summary>
		public int GetInstanceID() { return GetHashCode(); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
		public static void Destroy(Object o) { Engine.Destroy(o, 0); }
		public static void Destroy(Object o, float t) { Engine.Destroy(o, t); }
		public static void DestroyObject(Object o) { Engine.Destroy(o, 0); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}
		public static Object FindObjectOfType(Type t)
		{
			Object[] all = FindObjectsOfType(t);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type t) { return Engine.FindAll(t, false); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self_active = true, running, kept, asset;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			asset = Engine.building_asset > 0;
			transform = new Transform();
			Attach(transform);
			if (!asset) Engine.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
			Engine.Activate(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self_active; } }
		public bool activeInHierarchy { get { return self_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return self_active; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			self_active = value;
			Engine.Activate(this);
		}
		public void SetActiveRecursively(bool value)
		{
			SetSelf(transform, value);
			Engine.Activate(this);
		}
		static void SetSelf(Transform t, bool value)
		{
			t.gameObject.self_active = value;
			foreach (Transform c in t.children) SetSelf(c, value);
		}
		/// <summary>
		/// This only compares strings and gives false for a tag that is not defined, whereas Unity
		/// reports an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(t, true);
			Cloner.FillSerialized(c, 0);
			Attach(c);
			Engine.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in components)
				if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type t) { return Collect(t, false, false); }
		public T[] GetComponents<T>() where T : Component { return (T[])Collect(typeof(T), false, false); }
		public Component GetComponentInChildren(Type t)
		{
			Component[] all = Collect(t, true, false);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type t) { return Collect(t, true, false); }
		public Component[] GetComponentsInChildren(Type t, bool inactive) { return Collect(t, true, inactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return (T[])Collect(typeof(T), true, false); }
		public T[] GetComponentsInChildren<T>(bool inactive) where T : Component { return (T[])Collect(typeof(T), true, inactive); }

		Component[] Collect(Type t, bool children, bool inactive)
		{
			List<Component> list = new List<Component>();
			Collect(t, children, inactive, list);
			Array a = Array.CreateInstance(t, list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
			return (Component[])a;
		}
		void Collect(Type t, bool children, bool inactive, List<Component> list)
		{
			if (children && !inactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (!c.destroyed && t.IsInstanceOfType(c)) list.Add(c);
			if (children)
				foreach (Transform ch in transform.children.ToArray()) ch.gameObject.Collect(t, true, inactive, list);
		}

		public void SendMessage(string method) { Engine.Send(this, method, null, false, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string method, object value) { Engine.Send(this, method, value, true, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string method, SendMessageOptions o) { Engine.Send(this, method, null, false, o, false); }
		public void SendMessage(string method, object value, SendMessageOptions o) { Engine.Send(this, method, value, true, o, false); }
		public void BroadcastMessage(string method, SendMessageOptions o) { Engine.Send(this, method, null, false, o, true); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		/// <summary>An active object by name, or by a path of names from a root ("A/B").</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || go.asset || !go.activeInHierarchy || go.name != parts[0]) continue;
				if (parts.Length > 1 && go.transform.parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(name.TrimStart('/').Substring(parts[0].Length + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }

		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component[] GetComponents(Type t) { return gameObject.GetComponents(t); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return gameObject.GetComponentInChildren(t); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type t) { return gameObject.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool inactive) { return gameObject.GetComponentsInChildren(t, inactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool inactive) where T : Component { return gameObject.GetComponentsInChildren<T>(inactive); }

		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions o) { gameObject.SendMessage(method, o); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public GUIText guiText { get { return gameObject.guiText; } }
	}

	public enum Space { World, Self }

	/// <summary>Positions and scales compose through the parents; rotations are kept but not applied.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parent_transform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parent_transform; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				SetParentKeepLocal(value);
				position = pos;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
				Engine.Activate(gameObject);
			}
		}
		public void SetParent(Transform value, bool world_position_stays)
		{
			if (world_position_stays) parent = value;
			else { SetParentKeepLocal(value); Engine.Activate(gameObject); }
		}
		internal void SetParentKeepLocal(Transform value)
		{
			if (parent_transform != null) parent_transform.children.Remove(this);
			parent_transform = value;
			if (value != null) value.children.Add(this);
		}
		public Transform root { get { return parent_transform == null ? this : parent_transform.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 lossyScale { get { return parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parent_transform == null ? localPosition : parent_transform.TransformPoint(localPosition); }
			set { localPosition = parent_transform == null ? value : parent_transform.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, d = p - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
		public void Rotate(Vector3 e) { localEulerAngles = localEulerAngles + e; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		/// <summary>
		/// The Space argument is ignored and the angles are always added to localEulerAngles,
		/// whereas Unity rotates about the world axes for Space.World.
		/// </summary>
		public void Rotate(Vector3 e, Space s) { Rotate(e); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
					if (c.name == part && !c.destroyed) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}

	public class Behaviour : Component
	{
		bool is_enabled = true;
		public bool enabled
		{
			get { return is_enabled; }
			set
			{
				if (is_enabled == value) return;
				is_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enable_called;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), method);
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			Coroutine c = new Coroutine(e);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Invocation(this, method, Time.time + time)); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators, stepped once a frame by the engine.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int stepped_frame = -1;
		float wait_until;
		Coroutine wait_for;

		internal Coroutine(IEnumerator e)
		{
			if (e != null) stack.Push(e); else done = true;
		}

		internal void Step()
		{
			if (done || Time.time < wait_until || (wait_for != null && !wait_for.done)) return;
			stepped_frame = Time.frameCount;
			wait_for = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Debug.LogError(ex.ToString()); done = true; return; }
				if (done) return;
				if (!moved) { stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator) { stack.Push((IEnumerator)cur); continue; }
				if (cur is WaitForSeconds) wait_until = Time.time + ((WaitForSeconds)cur).seconds;
				else if (cur is Coroutine) wait_for = (Coroutine)cur;
				return;
			}
			done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
}
