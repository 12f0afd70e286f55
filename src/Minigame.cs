/*
 * Base class for minigames inside a ZoomWindow. CustomUpdate waits until started is set or
 * start_condition triggers, then runs start_action, spawns the skip prefab if skippable, and calls
 * MinigameStart. After that, MinigameUpdate runs each frame until finished becomes true, which
 * CustomCompletion reports. CustomClose destroys the skip object and clears has_started; because
 * started stays true, the start sequence runs again on the next update.
 */
using UnityEngine;

public class Minigame : ZoomWindow {

	//Satisfied when valid
	public EventCondition start_condition;
	//Happens when MG starts
	public EventAction start_action;

	//MUST BE TYPED IN INSPECTOR
	public int skippable_type;
	//Start MG as soon as possible
	public bool started = false; //Start

	/// <summary>
	/// Set once the start sequence has run; reset by CustomClose.
	/// </summary>
	protected bool has_started = false;
	protected bool finished = false;

	private GameObject skip_obj = null;

	#region UNITY_CALLBACKS

	protected virtual void MinigameStart(){

	}

	protected virtual void MinigameUpdate(){

	}

	protected virtual void MinigameClose(){

	}


	protected virtual void MinigameSkip(){

	}
	#endregion


	protected override void CustomStart(){
		// In the editor outside play mode, a missing start_action gets a default instance with a
		// fixed message.
		if (UnityEngine.Application.isEditor && !UnityEngine.Application.isPlaying && start_action == null) {
			start_action = new EventAction();
			start_action.message = new GameMessage(-1,-1,30);
		}
	}

	protected override bool CustomCompletion(){

		return finished;
	}

	protected override void CustomUpdate(){
		//Check if we can start the MG
		if(!has_started){
			if(started || start_condition.Triggered()){

				//execute evetnt
				start_action.Action();

				StartMinigame();
				has_started = true;
				started = true;
			}
		}

		if (started && !finished) {
			MinigameUpdate ();
		}
	}

	protected override void CustomClose(){
		MinigameClose ();

		if (skip_obj != null) {
			GameObjectsUtils.DeepDestroy(skip_obj);
			skip_obj = null;
		}

		//Reset state
		has_started = false;

	}

	#region INTERFACE

	public void FinishMinigame(){

		finished = true;

		MinigameSkip();

		//ADS
		galdevexAndroid.showInterstitial(galdevexAndroid.AdSposts.postMG_adSpot);
		galdevexAndroid.needInterstiatialAfterAquisition = true;
	}

	public void ResetZoomCamera(){

		Transform child = transform.FindChild("ZoomCamera");
		if(child != null){
			child.GetComponent<PinchZoom>().ResetPinch();
		}

	}

	#endregion


	private void _MakeSkippable(){
		if (skip_obj != null) {
			return;
		}

		string resource_path = "skip_minigame";
		// A skippable_type of 0 or less loads the base prefab; for example, 2 loads
		// skip_minigame2.
		if (skippable_type > 0) {
			resource_path = "skip_minigame" + skippable_type;
		}


		Object obj = IOUtils.LoadResource(resource_path);
		if (obj != null) {
		
			skip_obj = (GameObject)Instantiate(obj);
			skip_obj.transform.parent = transform;
			
			//get skip button and set minigame
			SkipButton but = skip_obj.GetComponentInChildren<SkipButton>();
			if(but != null){
				but.minigame = this;
			}
		}

	}

	public bool skippable = true;
	public void MakeSkippable(){
		// Acts only when skippable is false, so the skip object can be added later on demand
		// without being created twice.
		if (!skippable) {
			_MakeSkippable();
			skippable = true;
		}
	}

	private void StartMinigame(){
		if (skippable) {
			_MakeSkippable();
		}

		MinigameStart ();
	}
}
