/*
 * Runs a key-insertion puzzle in which one child FlipKey is the right key, and it must also be in
 * a randomly chosen flip state. GrabKey selects a key, or starts flipping it if it is already
 * held. MinigameUpdate drags the held key with the input position. On release over the hole
 * collider, it compares the key's index and flipped state with the chosen ones. A match sets
 * finished and plays the good animation; otherwise the bad animation plays and playing_anim blocks
 * grabs until EndAnim is called. The two hint objects follow the held key and swap depending on
 * whether it overlaps the hole.
 */
using UnityEngine;

public class KeysMinigame : Minigame {

	/// <summary>
	/// Index into keys of the right key. It is -1 until MinigameStart picks one, and after that it
	/// is never reset, so it stays the same across restarts.
	/// </summary>
	private int correct_key = -1;

	public GameObject tap_to_rotate;
	public GameObject insert_ready;

	public BoxCollider hole;
	public GameObject hole_anim;

	public AudioClip audio_bad;
	public AudioClip audio_good;


	// volatile fields
	private FlipKey[] keys = new FlipKey[0];
	private FlipKey c_key = null;
	/// <summary>
	/// Flipped state the right key must have when inserted. It is chosen together with the key,
	/// true when Random.Range(0,2) gives 1.
	/// </summary>
	private bool flip = false;
	/// <summary>
	/// True from GrabKey until inputCount drops to zero, so the release handling runs only once per
	/// grab.
	/// </summary>
	private bool moving = false;
	/// <summary>
	/// Blocks GrabKey while a result animation plays; only EndAnim clears it.
	/// </summary>
	private bool playing_anim = false;
	// move fields
	private bool first;
	/// <summary>
	/// Previous world-space input point; each frame the key moves by the difference to the new
	/// point.
	/// </summary>
	private Vector3 touch_pos;

	//MUST BE IMPLEMENTED
	protected override void MinigameStart () {

		keys = GetComponentsInChildren<FlipKey>();
		foreach (FlipKey key in keys) {
			key.Begin(this);
		}

		c_key = null;

		//pick correct key
		if (correct_key < 0 && keys.Length > 0) {
			correct_key = Random.Range(0, keys.Length);
			int r = Random.Range(0,2);
			if(r > 0){
				flip = true;
			}
		}

		if (tap_to_rotate != null) {
			tap_to_rotate.SetActiveRecursively(false);		
		}
		if (insert_ready != null) {
			insert_ready.SetActiveRecursively(false);		
		}
		if (hole_anim != null) {
			hole_anim.active = false;
		}
		moving = false;
		playing_anim = false;
	}

	//MUST BE IMPLEMENTED
	protected override void MinigameUpdate () {

		if(c_key != null){

		  bool key_in_hole = false;
		  if(hole != null){ 
			// The overlap is computed every frame so that both the release test and the hint swap
			// below use the same result.
			if (hole.bounds.Intersects(c_key.collider.bounds)) {
				key_in_hole = true;
			}	
		  }

		  //stop moving with return
		  if (InputManager.inputCount == 0) {
			if(moving){
				moving = false;

				PinchZoom.EnablePinch(true);

				c_key.CheckFlip();

				if(key_in_hole){
					playing_anim = true;
					bool good = false;
					for(int i = 0; i < keys.Length; i++){
						if(keys[i] == c_key){
							// Compares indices because correct_key names a slot in keys, not a key
							// object.
							if(correct_key == i && c_key.flipped == flip){
								good = true;
							}
							break;
						}
					}
					if(good){
						finished = true;
						c_key.PlayGoodAnim();
						AudioManager.PlayClip(audio_good,GameSound.SoundType.SoundType_FX);
						galdevexAndroid.showInterstitial(galdevexAndroid.AdSposts.postMG_adSpot);
						galdevexAndroid.needInterstiatialAfterAquisition = true;
					}else{
						c_key.PlayBadAnim();
						AudioManager.PlayClip(audio_bad,GameSound.SoundType.SoundType_FX);
					}
					c_key = null;
					return;
				}
			}
		  } else {  //move
			
		 	Camera cam = GameObjectsUtils.FindCamera(c_key.gameObject.layer);
			Vector3 position = new Vector3(InputManager.position.x, InputManager.position.y, c_key.transform.position.z);
			position = cam.ScreenToWorldPoint(position);

			if(first){
				first = false;
				touch_pos = position;
			}
			else{
				c_key.Move(touch_pos, position);
				if(tap_to_rotate != null){
					tap_to_rotate.transform.position = new Vector3(c_key.transform.position.x, c_key.transform.position.y + 15.0f, tap_to_rotate.transform.position.z);
				}
				if(insert_ready != null){
					insert_ready.transform.position = new Vector3(c_key.transform.position.x, c_key.transform.position.y - 15.0f, insert_ready.transform.position.z);
				}
				touch_pos = position;
			}
		  }		
		  
		  
		  if(key_in_hole){
		  	if(tap_to_rotate != null){
		  		tap_to_rotate.SetActiveRecursively(false);
		  	}
		  	if(insert_ready != null){
		  		insert_ready.SetActiveRecursively(true);
		  	}
			if(hole_anim != null){
				hole_anim.active = true;
			}
		  }else{
		  	if(tap_to_rotate != null){
		  		tap_to_rotate.SetActiveRecursively(true);
		  	}
		  	if(insert_ready != null){
		  		insert_ready.SetActiveRecursively(false);
		  	}
			if(hole_anim != null){
				hole_anim.active = false;
			}		  
		  }
		 } //c_key != null
		 else {
		 	if(tap_to_rotate != null){
		 		tap_to_rotate.SetActiveRecursively(false);
		 	}
		 	if(insert_ready != null){
		 		insert_ready.SetActiveRecursively(false);
		 	}		 	
		 }
	}	
	
	public void EndAnim(){
		playing_anim = false;
	}

	//MUST BE IMPLEMENTED
	protected override void MinigameClose () {
	
	}

	//MUST BE IMPLEMENTED
	protected override void MinigameSkip () {

	}

	public void GrabKey(FlipKey key){
		if(playing_anim){ //do not grab 
			return;
		}

		moving = true;

		PinchZoom.EnablePinch(false);

		if(c_key != null){	
			if(c_key == key){
				key.StartFlipping();
				return;
			}else{
				c_key.Return();
			}
		}
		c_key = key;
		c_key.Grab();
		
		//init move_vars
		first = true;
	}

}
