/*
 * Pardoned shows a title message and plays the image animation picked by idx. A click destroys it,
 * re-enables the collider stack and runs its EventAction. PardonedCreator loads it from the
 * Pardoned resource in Start, disabling the collider stack first, and then deactivates its own
 * object.
 */
using System;
using UnityEngine;

public class Pardoned : MonoBehaviour {

	public TextMesh text_title;
	public PackedSprite image;
	private EventAction end_action;
	
	public void Show(int idx, GameMessage msg, EventAction action) {
		if(text_title != null) {
			text_title.text = GameTexts.GetText(msg);
			Debug.LogWarning("title" + text_title.text);
			RotatedText rot_text = text_title.GetComponent<RotatedText>();
			// When a RotatedText is present, it receives the same message and is reprocessed after
			// the text is set.
			if(rot_text != null) {
				rot_text.msg = msg;
				rot_text.Process();
			}
		}
		if(image != null) {
			image.PlayAnim(idx);
		}
		end_action = action;
	}

	public void InputClick() {
		GameObjectsUtils.DeepDestroy(this.gameObject);
		CollidersUtils.StackCollidersEnable();
		end_action.Action();
	}		
}

public class PardonedCreator : MonoBehaviour {
	
	public int pardoned_idx = 0;
	public GameMessage title = new GameMessage(-1, -1, 0);
	public EventAction action;
	
	void Start () {
		UnityEngine.Object obj = IOUtils.LoadResource("Pardoned");
		if(obj != null) {
			CollidersUtils.StackCollidersDisable();
			GameObject go = (GameObject) Instantiate(obj);			
			Pardoned p = go.GetComponent<Pardoned>();
			Debug.LogWarning("title" + title.msg_idx);
			p.Show(pardoned_idx, title, action);
		}	
		this.gameObject.active = false;
	}
}

public class ActiveObject : MonoBehaviour {
	
}
