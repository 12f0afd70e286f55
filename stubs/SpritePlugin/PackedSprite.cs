// Stands in for the sprite plug-in's PackedSprite: a sprite with a list of UV animations. Nothing
// is drawn; the playing animation steps its frames with the game's frames, at its framerate.
using UnityEngine;

public class PackedSprite : SpriteBase
{
	public UVAnimation[] animations = new UVAnimation[0];

	UVAnimation cur_anim = null;
	bool animating = false;
	float timer = 0;

	public void PlayAnim(int index, int frame)
	{
		if (index < 0 || index >= animations.Length) return;
		cur_anim = animations[index];
		cur_anim.Reset(frame);
		animating = true;
		timer = 0;
	}

	public void PlayAnim(int index)
	{
		PlayAnim(index, 0);
	}

	public void PlayAnim(string name, int frame)
	{
		for (int i = 0; i < animations.Length; i++) {
			if (animations[i].name == name) {
				PlayAnim(i, frame);
				return;
			}
		}
	}

	/// <summary>
	/// Like PlayAnim, but an animation that is already playing goes on.
	/// </summary>
	public void DoAnim(int index)
	{
		if (animating && index >= 0 && index < animations.Length && cur_anim == animations[index]) return;
		PlayAnim(index, 0);
	}

	public void RevertToStatic()
	{
		animating = false;
		cur_anim = null;
	}

	public bool IsAnimating()
	{
		return animating;
	}

	void Update()
	{
		if (!animating) return;
		float frame_time = 1f / (cur_anim.framerate > 0 ? cur_anim.framerate : 15f);
		timer += Time.deltaTime;
		while (animating && timer >= frame_time) {
			timer -= frame_time;
			animating = cur_anim.Step();
		}
	}
}
