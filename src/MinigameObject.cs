/*
 * A draggable piece for ObjectPlacementMinigame. A touch arms a 0.2 second timer; if input is
 * still held when the timer runs out, the piece asks the minigame to pick it up for dragging.
 * While selected by tap, it pulses between scale 1 and 1.3.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MinigameObject : MonoBehaviour {

	public ObjectPosition[] object_position = new ObjectPosition[0];

	public EventAction placement_action;

	[HideInInspector]
	public float timer = -1.0f;
	[HideInInspector]
	public ObjectPlacementMinigame minigame;

	public Vector3 start_pos;
	public bool placed;

	private float c_scale = 1.0f;
	private bool start_scale = false;
	private bool scale_up;

	public void StartScale(){
		start_scale = true;
		scale_up = true;
		c_scale = 1.3f;
	}
	public void StopScale(){
		c_scale = 1.0f;
		start_scale = false;
		transform.localScale = Vector3.one;
	}

	private void InputTouch(){
		timer = 0.2f;
	}

	// Update is called once per frame
	private void Update () {
		if (timer > 0) {
			timer -= Time.deltaTime;
			if(InputManager.inputCount > 0 && timer <= 0){
				if(placed && !minigame.allow_retake){
					return;
				}
				minigame.PickObject(this);
			}
		}
		if (start_scale) {
			float x;
			// Each time MathUtils.Move returns false, the target swaps between 1.3 and 1.0.
			bool r = MathUtils.Move(transform.localScale.x,c_scale,Time.deltaTime,out x);
			if(!r){
				scale_up = !scale_up;
				if(scale_up){
					c_scale = 1.3f;
				}else{
					c_scale = 1.0f;
				}
			}
			transform.localScale = new Vector3(x,x,x);
		}
	}
}
