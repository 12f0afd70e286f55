/*
 * Runs a sliding-block puzzle over child PuzzleDragObject pieces. A touched piece starts a drag,
 * and MinigameUpdate moves it along its single axis by the input delta. The step is undone if the
 * swept area or the new bounds overlap another piece. On release, the piece snaps if it is close
 * to its target. Once every piece with a target is placed, end is set and skipping is disabled.
 * Skipping also sets end and runs skip_action.
 */
using UnityEngine;

public class PuzzleDragMinigame : Minigame {
 
	/// <summary>
	/// Once true, start and update do nothing.
	/// </summary>
	public bool end;
	public EventAction skip_action;

	private PuzzleDragObject[] objects = new PuzzleDragObject[0];

	private PuzzleDragObject c_object;
	private bool first;
	private Vector3 touch_pos;
	
	protected override void MinigameSkip () {
		// Undoes the finished flag that FinishMinigame has just set, so CustomCompletion keeps
		// returning false.
		finished = false;
		skippable = false;
		end = true;

		skip_action.Action();
	}

	//MUST BE IMPLEMENTED
	protected override void MinigameStart () {
		if(end)
			return;

		objects = GetComponentsInChildren<PuzzleDragObject>(true);
		foreach (PuzzleDragObject obj in objects) {
			obj.Begin(this);
		}
		
		c_object = null;

		Transform t = transform.FindChild("ZoomCamera");
		if(t != null){
			Camera c = t.GetComponent<Camera>();
			if(c != null){
				c.orthographicSize = 70;
				c.transform.localPosition = new Vector3(10,c.transform.localPosition.y,c.transform.localPosition.z);
			}
		}
	}
	
	//MUST BE IMPLEMENTED
	protected override void MinigameUpdate () {	
		if(end)
			return;

		if(c_object != null){
			if (InputManager.inputCount == 0) {

				c_object.Snap();

				//all positions are good
				bool test = false;
				foreach(PuzzleDragObject obj in objects){
					if(obj.has_correct_pos && !obj.placed){
						test = true;
						break;
					}
				}
				if(!test){
					//ADS
					galdevexAndroid.showInterstitial(galdevexAndroid.AdSposts.postMG_adSpot);
					galdevexAndroid.needInterstiatialAfterAquisition = true;

					end = true;
					skippable = false;
				}

				c_object = null;
			}else{
				Camera cam = GameObjectsUtils.FindCamera(c_object.gameObject.layer);
				Vector3 position = new Vector3(InputManager.position.x, InputManager.position.y, 0);
				position = cam.ScreenToWorldPoint(position);

				if (c_object.horizontal) {
					position.y = c_object.transform.position.y;
				} else {
					position.x = c_object.transform.position.x;
				}
				position.z = c_object.transform.position.z;

				if(first){
					first = false;
					touch_pos = position;
				}
				else{
					Vector3 pos_old = c_object.transform.position;
					c_object.SetNewPos(touch_pos, position);
					Vector3 pos_new = c_object.transform.position;

					// The step is checked as a box spanning the old and new positions along the
					// moving axis, so a fast drag cannot pass through a piece. For example, moving
					// x from 10 to 30 tests a box centred at 20 and 20 units wide.
					Vector3 center = (pos_old + pos_new) * 0.5f;
					float size_x, size_y;
					if (c_object.horizontal) {
						size_x = Mathf.Abs(pos_new.x - pos_old.x);
						size_y = c_object.collider.bounds.extents.y * 2.0f;
					} else {
						size_x = c_object.collider.bounds.extents.x * 2.0f;
						size_y = Mathf.Abs(pos_new.y - pos_old.y);
					}
					float size_z = c_object.collider.bounds.extents.z * 2.0f;
					Vector3 size = new Vector3(size_x, size_y, size_z);

					Bounds bounds = new Bounds(center, size);
					foreach(PuzzleDragObject obj in objects){
						if (obj == c_object) {
							continue;
						}

						if(obj.collider.bounds.Intersects(bounds)){
							print("collision with " + obj.name);
							c_object.transform.position = pos_old;
							break;
						}

						if(obj.collider.bounds.Intersects(c_object.collider.bounds)){
							print("collision with " + obj.name);
							c_object.transform.position = pos_old;
							break;
						}
					}
					
					touch_pos = position;
				}
			}
		}
	}	

	//MissingMechanic Interface

	public void Drag(PuzzleDragObject obj){

		//Already dragging object
		if( c_object != null){
			// Only one piece is dragged at a time; other touches are ignored until release.
			return;
		}

		c_object = obj;
		
		//init move_vars
		first = true;
	}
}
