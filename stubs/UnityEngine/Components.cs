// Stand-in for the Unity engine's built-in components and assets: orthographic cameras,
// colliders and ray casts, renderers and text meshes (nothing is drawn), sound (which only
// counts as playing for its length), and the small asset types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 384;
		public bool orthographic = true;
		public int cullingMask = -1;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor;
		float fixed_aspect;

		public float aspect { get { return fixed_aspect > 0 ? fixed_aspect : pixelRect.width / pixelRect.height; } set { fixed_aspect = value; } }
		public void ResetAspect() { fixed_aspect = 0; }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 c = transform.position;
			float vx = (p.x - r.x) / r.width * 2 - 1, vy = (p.y - r.y) / r.height * 2 - 1;
			return new Vector3(c.x + vx * orthographicSize * aspect, c.y + vy * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Rect r = pixelRect;
			Vector3 c = transform.position;
			float vx = (w.x - c.x) / (orthographicSize * aspect), vy = (w.y - c.y) / orthographicSize;
			return new Vector3(r.x + (vx + 1) / 2 * r.width, r.y + (vy + 1) / 2 * r.height, w.z - c.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Ray ScreenPointToRay(Vector3 p) { p.z = 0; return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
		public bool Sees(int layer) { return (cullingMask & (1 << layer)) != 0; }

		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
					if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera c in (Camera[])Object.FindObjectsOfType(typeof(Camera)))
					if (c.enabled) list.Add(c);
				list.Sort((a, b) => a.depth.CompareTo(b.depth));
				return list.ToArray();
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return new Bounds();
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return new Bounds();
				Vector3 s = transform.lossyScale;
				float d = 2 * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
			}
		}
	}

	public static class Physics
	{
		/// <summary>Hits every enabled collider of an active object whose box the ray crosses (rays run along z).</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled) continue;
				Bounds b = c.bounds;
				Vector3 o = ray.origin;
				// Only the ray's origin is tested here: its x and y must fall inside the
				// collider's box, and the box must reach the origin's z or beyond. The ray
				// therefore always counts as running along +z and its direction is ignored,
				// whereas Unity's RaycastAll follows the ray's direction.
				if (o.x < b.min.x || o.x > b.max.x || o.y < b.min.y || o.y > b.max.y || b.max.z < o.z) continue;
				RaycastHit h = new RaycastHit();
				h.collider = c;
				h.point = new Vector3(o.x, o.y, Math.Max(o.z, b.min.z));
				h.distance = h.point.z - o.z;
				hits.Add(h);
			}
			return hits.ToArray();
		}
	}

	public static class GeometryUtility
	{
		/// <summary>The four side planes of an orthographic camera's view, facing inward.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera c)
		{
			Vector3 min = c.ScreenToWorldPoint(new Vector3(c.pixelRect.x, c.pixelRect.y, 0));
			Vector3 max = c.ScreenToWorldPoint(new Vector3(c.pixelRect.xMax, c.pixelRect.yMax, 0));
			return new Plane[] {
				new Plane(new Vector3(1, 0, 0), min), new Plane(new Vector3(-1, 0, 0), max),
				new Plane(new Vector3(0, 1, 0), min), new Plane(new Vector3(0, -1, 0), max) };
		}
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "", "Zoom", "ZoomTop", "HONames", "Cursors", "MainTop" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds
		{
			get
			{
				// Unity takes a renderer's bounds from its mesh; this stub estimates them. For a
				// text mesh it uses the longest line and the line count (6 and 10 units per
				// character, times characterSize and scale, so 5 characters on 2 lines at size 1
				// and scale 1 give 30 by 20). Otherwise it uses the collider's bounds, and failing
				// that a zero-size box at the position.
				TextMesh t = GetComponent<TextMesh>();
				if (t != null)
				{
					string[] lines = (t.text ?? "").Split('\n');
					int longest = 0;
					foreach (string l in lines) longest = Math.Max(longest, l.Length);
					Vector3 s = transform.lossyScale;
					return new Bounds(transform.position, new Vector3(longest * t.characterSize * 6 * s.x, lines.Length * t.characterSize * 10 * s.y, 0));
				}
				return collider != null ? collider.bounds : new Bounds(transform.position, Vector3.zero);
			}
		}
	}
	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color GetColor(string n) { return n == "_Color" ? color : colors.ContainsKey(n) ? colors[n] : Color.white; }
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; else colors[n] = c; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1;
		public int fontSize;
		public float lineSpacing = 1;
		public float offsetZ;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Font font;
	}

	public class GUIText : Behaviour { public string text = ""; }

	public class Texture : Object { public int width, height; }
	public enum TextureFormat { ARGB32, RGBA32, RGB24, Alpha8 }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// SetPixel, SetPixels32 and Apply keep nothing in this stub, so GetPixels32 always returns
		/// a fresh array of width times height default (transparent black) pixels; in Unity, pixels
		/// that were set are stored and read back.
		/// </summary>
		public void SetPixel(int x, int y, Color c) { }
		public Color32[] GetPixels32() { return new Color32[width * height]; }
		public void SetPixels32(Color32[] c) { }
		public bool Resize(int w, int h, TextureFormat format, bool mipmap) { width = w; height = h; return true; }
		public void Apply() { }
	}
	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}
	public class Font : Object { }

	public class TextAsset : Object
	{
		public string text;
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	/// <summary>A sound: a name and a length in seconds. Nothing is heard.</summary>
	public class AudioClip : Object
	{
		public float length = 1;
		public static AudioClip Create(string name, float length) { AudioClip c = new AudioClip(); c.name = name; c.length = length; return c; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// pitch is ignored here: isPlaying always lasts clip.length seconds, while in Unity a
		/// pitch other than 1 changes the playback speed and so how long a clip plays.
		/// </summary>
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake;
		float started = -1;

		public bool isPlaying { get { return started >= 0 && clip != null && (loop || Time.time < started + clip.length); } }
		public float time { get { return isPlaying ? Time.time - started : 0; } }
		public void Play() { started = Time.time; }
		public void Stop() { started = -1; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		public bool loop;
		/// <summary>Plays from its creation, as a system set to play on awake does.</summary>
		float started = Time.time;
		public bool isPlaying { get { return started >= 0 && (loop || Time.time < started + duration); } }
		public void Play() { started = Time.time; }
		public void Stop() { started = -1; }
	}
}
