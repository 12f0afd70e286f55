/*
 * A toggle button, reachable through a static reference, that shows or hides the arrows of every
 * ExitScene found at awake and after each level load. Switching it on also resets the main
 * camera's pinch zoom.
 */
using UnityEngine;

public class NavButton : Button {

	public static NavButton nav_button;
	public bool show = false;
	
	private PinchZoom pinch;
	public GameObject pushed;

	private ExitScene[] exits = new ExitScene[0];
	
	protected override void OnAwake() {
		nav_button = this;
		Refresh();
	}

	public void OnLevelWasLoaded() {
		Refresh();
	}

	private void Refresh() {
		show = false;
		exits = (ExitScene[])Resources.FindObjectsOfTypeAll(typeof(ExitScene));
	}

	protected override void Action() {
		show = !show;
		if(show) {
			Camera.main.GetComponent<PinchZoom>().ResetPinch();
			pushed.GetComponent<MeshRenderer>().enabled = true;
		}
		foreach(ExitScene exit in exits) {
			exit.ShowArrow(show);
			// Each toggle clears the first flag of every exit.
			if(exit.first) exit.first = false;
		}
		if(pinch != null) {
			pinch.ResetPinch();
		}
	}
	
	void Update() {
	}
}
