/*
 * Runs a placement puzzle in which child MinigameObject pieces must be put on their ObjectPosition
 * slots. A piece held past its touch timer is picked by PickObject and dragged under the input. On
 * release, it snaps to the first free slot whose projected centre lies inside its collider, or
 * returns to start_pos. A short tap instead makes ActivateObject select the piece, which then
 * pulses, and a later tap on a free slot moves it there. Slots record their occupant by index into
 * objects. When every piece's placed flag is true, the minigame finishes, or event_end is
 * activated if it is set.
 */
using UnityEngine;

public class ObjectPlacementMinigame : Minigame {

	//Final action
	public GameObject event_end; //additionalEvent
	/// <summary>
	/// When true, a piece may go on any free slot, and placed records whether that slot is one of
	/// its own. When false, only its own slots accept it.
	/// </summary>
	public bool allow_other_pos = true;
	/// <summary>
	/// When false, MinigameObject will not pick up a piece that is already placed.
	/// </summary>
	public bool allow_retake = true;

	protected MinigameObject[] objects = new MinigameObject[0];
	protected ObjectPosition[] positions = new ObjectPosition[0];

	/// <summary>
	/// True while a piece is selected by tap rather than dragged.
	/// </summary>
	private bool tap_mechanic = false;	
	/// <summary>
	/// Set while input is down during a tap selection, so the release that follows is treated as
	/// the tap that places the piece.
	/// </summary>
	private bool check_end_tap = false;

	private MinigameObject c_object; //object in hand
	/// <summary>
	/// Local position at pick time; its z minus 30 is the z the dragged piece is held at.
	/// </summary>
	private Vector3 pick_pos; //object pick pos
	
	//MUST BE IMPLEMENTED by child
	protected virtual void StartObjectPlacement(){
		
	}
	
	//UNITY_CALLBACKS
	protected override void MinigameStart () {
		c_object = null;
		
		// Inactive children are included, so hidden pieces and slots also get indices.
		objects = GetComponentsInChildren<MinigameObject>(true);
		foreach (MinigameObject obj in objects) {
			obj.minigame = this;
		}
		
		positions = GetComponentsInChildren<ObjectPosition>(true);
		
		StartObjectPlacement();
	}

	/// <summary>
	/// Turns a slot's holding_object_idx into a piece. An index of -1, or any index out of range,
	/// yields null, which means the slot is free.
	/// </summary>
	private MinigameObject GetObjectByIdx(int idx){
		if (idx < 0 || idx >= objects.Length) {
			return null;
		}
		return objects [idx];
	}

	private int FindObjectIdx(MinigameObject obj){
		for (int i = 0; i < objects.Length; i++) {
			if(objects [i] == obj){
				return i;
			}
		}
		return -1;
	}

	protected override void MinigameUpdate () {
		if (c_object == null) {
			//check if picked an object to move
			if( InputManager.inputCount == 0) {
				foreach (MinigameObject obj in objects) {
					if(obj.timer > 0){
						obj.timer = -1.0f;
						ActivateObject(obj);
						break;
					}
				}
			}
		} else {
			if(InputManager.inputCount == 0){
				//do not stop dragging, but let it snap to position
				if(tap_mechanic){
					//check if picked an object to pick
					foreach (MinigameObject obj in objects) {
						if(obj.timer > 0){
							obj.timer = -1.0f;
							ActivateObject(obj);
							return;
						}
					}
					
					// Only a release that followed a press during selection places the piece. The
					// release that created the selection leaves check_end_tap false.
					if(check_end_tap){
						check_end_tap = false;
						if(allow_other_pos){
							//check if touched in any of the available positions
							foreach(ObjectPosition pos in positions){
								//holding
								if(GetObjectByIdx(pos.holding_object_idx)!= null){
									continue;
								}
								
								if(InputManager.CheckTouch(InputManager.position, pos.collider)){
									c_object.transform.localPosition = new Vector3(pos.transform.localPosition.x,
									                                               pos.transform.localPosition.y,
									                                               c_object.start_pos.z);
									
									// placed is true only if this slot appears in the piece's own
									// object_position list.
									c_object.placed = false; //set placed
									foreach(ObjectPosition op in c_object.object_position){
										if(pos == op){
											c_object.placed = true;
											break;
										}
									}
									
									//remove from old position
									foreach(ObjectPosition pos2 in positions){
										if(GetObjectByIdx(pos2.holding_object_idx) == c_object){
											pos2.holding_object_idx = -1;
										}
									}
									
									
									pos.holding_object_idx = FindObjectIdx(c_object);
									
									//custom placement action
									c_object.placement_action.Action();
									
									break; //no intersection is possible
								}
							}
						}else{
							foreach(ObjectPosition pos in c_object.object_position){

								//holding
								if(GetObjectByIdx(pos.holding_object_idx)!= null){
									continue;
								}

								if(InputManager.CheckTouch(InputManager.position, pos.collider)){
									c_object.transform.localPosition = new Vector3(pos.transform.localPosition.x,
									                                               pos.transform.localPosition.y,
									                                               c_object.start_pos.z);
									
									c_object.placed = true;
									foreach(ObjectPosition pos2 in positions){
										if(GetObjectByIdx(pos2.holding_object_idx) == c_object){
											pos2.holding_object_idx = -1;
										}
									}
									
									pos.holding_object_idx = FindObjectIdx(c_object);

									//custom placement action
									c_object.placement_action.Action();

									break; //no intersection is possible
								}						
							}
						}
						
						//remove scale
						c_object.StopScale();
						
						//remove picked mechanic
						tap_mechanic = false;
						BoxCollider col = c_object.GetComponent<BoxCollider>();
						// The collider depth was raised to 100 on selection; setting it back to 0
						// goes with ending the selection.
						col.size = new Vector3(col.size.x, col.size.y, 0.0f);
						c_object = null;
						
						//won next
						bool won = true;
						foreach(MinigameObject obj in objects){
							if(!obj.placed){
								won = false;
								break;
							}
						}
						
						if(won){
							if(event_end == null){
								//MissingMechanics
								finished = true;
								
								//ADS
								galdevexAndroid.showInterstitial(galdevexAndroid.AdSposts.postMG_adSpot);
								galdevexAndroid.needInterstiatialAfterAquisition = true;

							}else{
								event_end.active = true;
							}
						}					
						
						return;
					}
				}else{
					//check if intersection 
					bool has_moved = false;
					if(allow_other_pos){
						foreach(ObjectPosition pos in positions){
							if(GetObjectByIdx(pos.holding_object_idx)!= null){
								continue;
							}
							
							//check if touch object intersects position
							Camera camera_mg = GameObjectsUtils.FindCamera(c_object.gameObject.layer);
							Camera camera_pos = GameObjectsUtils.FindCamera(pos.gameObject.layer);
							
							Vector3 projected_pos = camera_pos.WorldToScreenPoint(pos.collider.bounds.center);
							projected_pos = camera_mg.ScreenToWorldPoint( projected_pos );
							// z is copied from the piece so that only x and y decide containment.
							projected_pos.z = c_object.collider.bounds.center.z;
							
							
							if(c_object.collider.bounds.Contains( projected_pos )){
								
								c_object.transform.localPosition = new Vector3(pos.transform.localPosition.x,
								                                               pos.transform.localPosition.y,
								                                               c_object.start_pos.z);

								c_object.placed = false; //set placed
								foreach(ObjectPosition op in c_object.object_position){
									if(pos == op){
										c_object.placed = true;
										break;
									}
								}
								
								pos.holding_object_idx = FindObjectIdx(c_object);
								
								//custom placement action
								c_object.placement_action.Action();
								
								has_moved = true;
								
								break; //no intersection is possible
							}
							
						}
					}else{
						foreach(ObjectPosition pos in c_object.object_position){
							if(GetObjectByIdx(pos.holding_object_idx)!= null){
								continue;
							}
							
							//check if touch object intersects position
							Camera camera_mg = GameObjectsUtils.FindCamera(c_object.gameObject.layer);
							Camera camera_pos = GameObjectsUtils.FindCamera(pos.gameObject.layer);
							
							Vector3 projected_pos = camera_pos.WorldToScreenPoint(pos.collider.bounds.center);
							projected_pos = camera_mg.ScreenToWorldPoint( projected_pos );
							projected_pos.z = c_object.collider.bounds.center.z;
							
							if(c_object.collider.bounds.Contains( projected_pos )){
								
								c_object.transform.localPosition = new Vector3(pos.transform.localPosition.x,
								                                               pos.transform.localPosition.y,
								                                               c_object.start_pos.z);

								c_object.placed = true;

								pos.holding_object_idx = FindObjectIdx(c_object);
								
								//custom placement action
								c_object.placement_action.Action();
								
								has_moved = true;
								
								break; //no intersection is possible
							}						
						}
					}
					//return to old position
					if(!has_moved){
						c_object.transform.localPosition = c_object.start_pos;
					}
					
					//remove picked mechanic
					BoxCollider c_col = c_object.GetComponent<BoxCollider>();
					c_col.size = new Vector3(c_col.size.x, c_col.size.y, 0.0f);
					c_object = null;
					
					//won next
					bool w = true;
					foreach(MinigameObject obj in objects){
						if(!obj.placed){
							w = false;
							break;
						}
					}
					
					if(w){
						if(event_end == null){
							//MissingMechanics
							finished = true;
						}else{
							event_end.active = true;
						}
					}
				}
				return;
			} //input count == 0
			else if(tap_mechanic){
				check_end_tap = true;
			}else{
				// While dragging, the piece sits 15 world units above the input point, with its
				// local z set 30 below the z it had when picked.
				Vector3 add_pos = new Vector3(0,15,0);
				Vector3 position = new Vector3(InputManager.position.x, InputManager.position.y, c_object.transform.position.z);
				
				
				Camera cam = GameObjectsUtils.FindCamera(c_object.gameObject.layer);
				if(cam != null){
					Vector3 pos = cam.ScreenToWorldPoint(position)+add_pos;
					c_object.transform.position = new Vector3(pos.x,pos.y,0);
					c_object.transform.localPosition = new Vector3(c_object.transform.localPosition.x,c_object.transform.localPosition.y,pick_pos.z-30);
				}
				return;
			}		
		}
	} //end update
	
	/// <summary>
	/// If a tap selection is active, any call only clears it and returns. Otherwise it selects obj
	/// if obj is in objects, raises its collider depth to 100 and starts the pulse.
	/// </summary>
	public void ActivateObject(MinigameObject obj) {
		
		//unpick current object
		if (c_object != null && tap_mechanic) {
			BoxCollider old = c_object.GetComponent<BoxCollider>();
			old.size = new Vector3(old.size.x, old.size.y, 0.0f);
			
			//remove scale
			c_object.StopScale();
			
			tap_mechanic = false;
			check_end_tap = false;
			c_object = null;
			return;
		}
		
		//search object
		foreach (MinigameObject o in objects) {
			if(o == obj ){
				c_object = o;
				
				BoxCollider col = c_object.GetComponent<BoxCollider>();
				col.size = new Vector3(col.size.x, col.size.y, 100.0f);
				tap_mechanic = true;
				check_end_tap = false;
				
				//add scale
				c_object.StartScale();
				
				break;
			}
		}
	}

	/// <summary>
	/// Starts a drag of obj. A tap selection is dropped first, but if a drag is already in progress
	/// the call does nothing. The piece leaves every slot and loses placed until it is dropped
	/// again.
	/// </summary>
	public void PickObject(MinigameObject obj){
		//unpick current object
		if (c_object != null) {
			if(tap_mechanic){
				
				//remove scale
				c_object.StopScale();
				
				tap_mechanic = false;
				check_end_tap = false;
				
				BoxCollider old = c_object.GetComponent<BoxCollider>();
				old.size = new Vector3(old.size.x, old.size.y, 0.0f);
				
				c_object = null;
			}else{
				return;
			}
		}
		
		//search 
		foreach (MinigameObject o in objects) {
			if(o == obj ){
				c_object = o;
				pick_pos = o.transform.localPosition;
				
				BoxCollider col = c_object.GetComponent<BoxCollider>();
				col.size = new Vector3(col.size.x, col.size.y, 100.0f);
				
				//remove from any positions
				foreach(ObjectPosition pos in positions){
					if(GetObjectByIdx(pos.holding_object_idx) == o){
						pos.holding_object_idx = -1;
					}
				}
				o.placed = false;
				
				return;
			}
		}
	}

}
