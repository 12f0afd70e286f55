/*
 * Clicking a button toggles the two state objects of every listed neighbour; its own states change
 * only if it lists itself.
 */
using UnityEngine;

public class SafeLockButton : MonoBehaviour {
	public SafeLockButton[] neighbours = new SafeLockButton[0];

	public GameObject state1;
	public GameObject state2;
	

	void InputClick(){
		foreach(SafeLockButton neigh in neighbours){
			neigh.Switch();
		}
	}
	
	public void Switch(){
		state1.active = !state1.active;
		state2.active = !state2.active;
	}
}
