// The host's game locations: scene 6 (the village, where the archery field returns to) and
// scene 7 (the forest), each with its AreaSpecific root, its camera, its way to the other and one
// hotspot for each thing that is played in a location. Each part of the game adds its hotspots
// through the partial methods below, from its own file.
using UnityEngine;

public static partial class Scenes
{
	public const int VILLAGE = 6, FOREST = 7;

	static partial void StoryHotspots(GameObject location, int level);
	static partial void HudHotspots(GameObject location, int level);
	static partial void TalkHotspots(GameObject location, int level);
	static partial void HiddenObjectHotspots(GameObject location, int level);
	static partial void ZoomHotspots(GameObject location, int level);
	static partial void MinigameHotspots(GameObject location, int level);
	static partial void ArcheryHotspots(GameObject location, int level);
	static partial void StoreHotspots(GameObject location, int level);

	static void Scene_6() { Location(VILLAGE, "Village", FOREST); }
	static void Scene_7() { Location(FOREST, "Forest", VILLAGE); }

	static GameObject Location(int level, string name, int other)
	{
		GameObject cam = Obj("Main Camera");
		Camera(cam, "Default");
		Add<PinchZoom>(cam);
		GameObject location = Obj(name);
		AreaSpecific area = Add<AreaSpecific>(location);
		area.music = AudioClip.Create(name + "Music", 60);
		Art("Background", location, 0, 0, 1024, 768, 100);
		// The way to the other location: ExitScene loads scene_idx + 1.
		ExitScene exit = Add<ExitScene>(Box(other == FOREST ? "ToForest" : "ToVillage", location, 450, 0, 100, 300));
		exit.scene_idx = other - 1;
		// Its name is the other's line of "# level_name"; the first way into the forest plays its movie.
		exit.scene_name_idx = other == FOREST ? 2 : 1;
		if (other == FOREST) exit.movies = new int[] { 1 };
		StoryHotspots(location, level);
		HudHotspots(location, level);
		TalkHotspots(location, level);
		HiddenObjectHotspots(location, level);
		ZoomHotspots(location, level);
		MinigameHotspots(location, level);
		ArcheryHotspots(location, level);
		StoreHotspots(location, level);
		return location;
	}

	// The arrow that an exit shows on its first touch.
	static GameObject Prefab_DirArrows()
	{
		GameObject arrows = Obj("DirArrows");
		arrows.AddComponent<MeshRenderer>();
		Sprite(arrows, "left", "right", "up", "down");
		return arrows;
	}
}
