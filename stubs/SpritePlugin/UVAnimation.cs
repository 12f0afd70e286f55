// Stands in for the sprite plug-in's UVAnimation: one named animation of a sprite. Its frames
// are only counted (no art): Step moves to the next frame and loops as loopCycles says.
using UnityEngine;

[System.Serializable]
public class UVAnimation
{
	public string name = "";
	public int frameCount = 1;
	public float framerate = 15f;
	/// <summary>
	/// How many times it plays again after the first time; -1 loops forever.
	/// </summary>
	public int loopCycles = 0;

	int cur_frame = 0;
	int num_loops = 0;

	public int GetCurPosition()
	{
		return cur_frame;
	}

	public int GetFrameCount()
	{
		return frameCount;
	}

	public int GetNumLoops()
	{
		return num_loops;
	}

	public void Reset(int frame)
	{
		cur_frame = Mathf.Clamp(frame, 0, Mathf.Max(frameCount - 1, 0));
		num_loops = 0;
	}

	/// <summary>
	/// False when the animation has ended on its last frame.
	/// </summary>
	public bool Step()
	{
		if (cur_frame + 1 < frameCount) {
			cur_frame++;
			return true;
		}
		if (loopCycles == -1 || num_loops < loopCycles) {
			num_loops++;
			cur_frame = 0;
			return true;
		}
		return false;
	}
}
