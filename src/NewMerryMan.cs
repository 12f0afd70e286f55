/*
 * Holds small pop-up behaviours. FoundPardon fills a title, a counter and a sprite. GetPardon
 * records a range-checked pardon index on click. MerryManCreator loads a NewMerryMan card with the
 * collider stack disabled, and the card's click destroys it, re-enables that stack and runs the
 * EventAction.
 */
using UnityEngine;
using System;
using System.Collections;

public class FoundPardon : MonoBehaviour {
	
	public GameObject title_text;
	public GameObject counter_text;
	public AudioClip found_pardon;
	
	 
	public PackedSprite[] pardons = new PackedSprite[0];
	
	private int[] msg_titles = new int[] {
		87, 88, 89, 90, 91
	};
	
	/// <summary>
	/// idx selects the title and must be below msg_titles.Length (5). current is zero-based, so
	/// current 2 with max 5 shows "3/5".
	/// </summary>
	public void Begin(int idx, int current, int max) {
		if(title_text != null) {
			TextMesh[] tms = title_text.GetComponentsInChildren<TextMesh>();
			foreach(TextMesh tm in tms) {
				tm.text = GameTexts.GetText(0, msg_titles[idx], 50);
			}
		}
		if(counter_text != null) {
			TextMesh[] tms = counter_text.GetComponentsInChildren<TextMesh>();
			foreach(TextMesh tm in tms) {
				tm.text = (current + 1).ToString() + "/" + max.ToString();
			}
		}
		foreach(PackedSprite pardon in pardons) {
			pardon.gameObject.active = false;
		}
		// Since every sprite was just hidden, at most the one at current is visible. An
		// out-of-range current leaves all of them hidden.
		if(current < pardons.Length) {
			pardons[current].gameObject.active = true;
		}
		AudioManager.PlayClip(found_pardon, GameSound.SoundType.SoundType_FX, false);
	} 
}

public class GetPardon : MonoBehaviour {

	public int pardon_idx = -1;

	private void InputClick() {
		if(pardon_idx < 0 || pardon_idx >= Pardons.MAX_PARDONS) {
			Debug.LogWarning("wrong pardon idx at " + this.name);
			return;
		}
		Pardons.AddPardon(pardon_idx);
	}
}

public class MerryManCreator : MonoBehaviour {
	
	public EventAction action;
	
	public GameMessage man_name = new GameMessage(-1, -1, 0);
	
	public int idx;
	 
	void Start () {
		UnityEngine.Object obj = IOUtils.LoadResource("NewMerryMan");
		if(obj != null) {
			// The collider stack stays disabled until NewMerryMan.InputClick re-enables it.
			CollidersUtils.StackCollidersDisable();
			GameObject go = (GameObject) Instantiate(obj);			
			NewMerryMan man = go.GetComponent<NewMerryMan>();
			man.Show(man_name, action, idx);
		}
		this.gameObject.active = false;
	}
}

public class NewMerryMan : MonoBehaviour {

	public TextMesh text_name;
	
	public GameObject[] chars = new GameObject[0];
	
	private EventAction end_action;
	
	public void Show(GameMessage msg, EventAction action, int idx) {
		foreach(GameObject go in chars) {
			go.renderer.enabled = false;
		}
		if(text_name != null) text_name.text = GameTexts.GetText(msg);
		
		// The first idx characters show at once. The coroutine reveals character idx half a second
		// later and only then re-enables the click collider. For example, idx 2 shows chars 0 and
		// 1, then char 2.
		for(int i = 0; i < idx; i++) {
			if(i >= chars.Length) break;
			chars[i].renderer.enabled = true;
		}		
		
		end_action = action;
		collider.enabled = false;
		StartCoroutine(Show(idx));
	}
	
	private IEnumerator Show(int idx) {
		yield return new WaitForSeconds(0.5f);		
		if(idx < chars.Length) {
			chars[idx].renderer.enabled = true;
		}
		collider.enabled = true;
	}
	
	public void InputClick() {
		GameObjectsUtils.DeepDestroy(this.gameObject);
		CollidersUtils.StackCollidersEnable();
		end_action.Action();
	}
}
