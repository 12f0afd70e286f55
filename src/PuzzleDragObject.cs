/*
 * A puzzle piece that slides along one local axis between min_bound and max_bound. It counts as
 * placed once released within 3 units of correct_pos. A touch forwards it to the minigame's Drag
 * and plays move_clip. Snap moves it onto the target, runs correct_action and sets placed, after
 * which the piece ignores touches.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PuzzleDragObject : MonoBehaviour {

	public bool horizontal = false; //false for vertical
	public bool has_correct_pos = true;
	public float min_bound;
	public float max_bound;
	public float correct_pos;

	public EventAction correct_action;

	public AudioClip move_clip;
	public bool placed = false;

	[HideInInspector]
	public PuzzleDragMinigame minigame;

	public void Begin(PuzzleDragMinigame mg){
		if (placed) {
			return;
		}

		minigame = mg;
		
	}
	
	private void InputTouch(){
		if (placed) {
			return;
		}
		if (minigame != null) {
			minigame.Drag (this);
		}

		AudioManager.PlayClip(move_clip,GameSound.SoundType.SoundType_FX);
	}

	public void Snap(){
		if (!has_correct_pos) {
			return;
		}

		bool snapped = false;
		if (horizontal) {
			// For example, with correct_pos 50, an x of 52.5 snaps to 50, while an x of 53 or more
			// does not.
			if (Mathf.Abs (transform.localPosition.x - correct_pos) < 3.0f) {
				transform.localPosition = new Vector3(correct_pos, transform.localPosition.y, transform.localPosition.z);
				snapped = true;
			}
		} else {
			if ( Mathf.Abs( transform.localPosition.y - correct_pos ) < 3.0f ){
				transform.localPosition = new Vector3(transform.localPosition.x, correct_pos, transform.localPosition.z);
				snapped = true;
			}
		}

		if (snapped) {
			correct_action.Action();
			placed = true;
		}
	}

	/// <summary>
	/// Adds the world-space delta between the two input points to the local coordinate, then clamps
	/// it; for example, with bounds 0 to 40, a piece at 35 moved by +10 ends at 40.
	/// </summary>
	public void SetNewPos(Vector3 old_pos, Vector3 new_pos){
		if (horizontal) {
			float add = new_pos.x - old_pos.x;
			float x = Mathf.Clamp(transform.localPosition.x + add, min_bound, max_bound);
			transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
		} else {
			float add = new_pos.y - old_pos.y;
			float y = Mathf.Clamp(transform.localPosition.y + add, min_bound, max_bound);
			transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
		}
	}

}
