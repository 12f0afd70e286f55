// The host's scene and prefab tables: they stand in for the engine's scene and prefab files,
// which are not written. Each scene and prefab is the plainest object tree, with just the
// objects, components and field values that the game's scripts look up; art is a blank
// placeholder (a renderer that draws nothing).
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds level n, as the engine loads a scene file: the method Scene_n of these tables.</summary>
	public static void Build(int level)
	{
		MethodInfo m = typeof(Scenes).GetMethod("Scene_" + level, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		if (m == null) Debug.Log("the host has no scene " + level);
		else m.Invoke(null, null);
	}

	/// <summary>Builds the prefab at a Resources path (the method Prefab_path), or gives null as the engine does for a missing resource.</summary>
	public static GameObject BuildPrefab(string path)
	{
		MethodInfo m = typeof(Scenes).GetMethod("Prefab_" + path, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		return m == null ? null : Engine.BuildAsset(() => (GameObject)m.Invoke(null, null));
	}

	static partial void StoreBootObjects();

	// Scene 0: the boot objects; the store, ad and platform objects come from StoreBootObjects.
	static void Scene_0()
	{
		Camera(Obj("Main Camera"), "Default");
		Add<AreaEmptySpecific>(Obj("AreaEmpty")).intro_movie = 0;
		StoreBootObjects();
	}

	// The plainest building blocks.

	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>A blank placeholder for art: a renderer and its size.</summary>
	public static GameObject Art(string name, GameObject parent, float x, float y, float w, float h, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		go.transform.localScale = new Vector3(w, h, 1);
		return go;
	}

	/// <summary>Something to touch: a collider of that size, drawn as a placeholder.</summary>
	public static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, float z = 0)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		BoxCollider c = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		c.size = new Vector3(w, h, 1);
		return go;
	}

	public static TextMesh Text(string name, GameObject parent, string text, float x = 0, float y = 0, float z = -1)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static Camera Camera(GameObject go, params string[] layers)
	{
		Camera c = go.AddComponent<Camera>();
		c.cullingMask = 0;
		foreach (string l in layers) c.cullingMask |= 1 << LayerMask.NameToLayer(l);
		go.transform.localPosition = new Vector3(0, 0, -500);
		if (go.name == "Main Camera") go.tag = "MainCamera";
		return c;
	}
}
