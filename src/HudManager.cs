/*
 * Wraps one persistent Hud instance behind static calls. Init loads the HUD prefab once and keeps
 * it across scenes, or on later calls tells the existing one the level changed; either way it
 * resets the show/hide counters. Most other methods forward to hud and do nothing before Init has
 * created it. EnableHud and EnableHintButton keep nesting counters, so each hide request must be
 * matched before the element shows again. ItemPresent flies a newly gained item into the HUD,
 * staggered by a shared instance count that Init also resets.
 */
using UnityEngine;
using System.Collections.Generic;

public class HudManager : MonoBehaviour 
{
	public static Hud hud = null;

    public static Object name_res = null;

    static int hud_count = 0;
    static int hint_count = 0;

	
	/// <summary>
	/// Reuses TextMesh children already under parent_trans if there are any, otherwise clones the
	/// name prefab; either way the text starts hidden. Does nothing until Init has loaded name_res.
	/// </summary>
	public static void CreateName(string text, Transform parent_trans)
	{
        if (name_res == null)
        {
            return;
        }

        TextMesh[] temp_t = parent_trans.GetComponentsInChildren<TextMesh>();
			
		if (temp_t.Length > 0)
		{
            foreach (TextMesh tm in temp_t)
            {
                tm.text = text;
                tm.renderer.enabled = false;
            }
			return;
		}

        GameObject go = (GameObject)GameObject.Instantiate(name_res);   
        temp_t = go.GetComponentsInChildren<TextMesh>();
			
		foreach (TextMesh tm in temp_t)
		{
			tm.text = text;
			tm.renderer.enabled = false;
		}
        
		// A fresh label goes on the ZoomTop layer with all its children and sits at a fixed local
		// offset of (3, 20, -5) from its parent.
		GameObjectsUtils.DeepSetLayer(go,LayerMask.NameToLayer("ZoomTop"));

		go.transform.parent = parent_trans;
		go.transform.localPosition = new Vector3(3,20,-5);
	}
	
	public static Transform GetInventoryTransform()
	{
		if (hud==null) return null;
		if (hud._backInventory==null) return null;
		return hud._backInventory.transform;
	}
	
	public static Hud GetHud()
	{
		return hud;
	}
	
	public static GameObject present;

	public static void EnableMenuButton(bool val)
	{
		if (hud==null) return;
		
		if (hud.menu_button!=null)
			hud.menu_button.SetActiveRecursively(val);

		hud.menu_status = val;
	}

    /// <summary>
    /// Counter-based: each disable raises hint_count and hides the button and its mesh children at
    /// once, each enable lowers it and shows them only at zero or below. Example: disable, disable,
    /// enable leaves the count at 1 and the button hidden; one more enable brings it to 0 and shows
    /// it.
    /// </summary>
    public static void EnableHintButton(bool val)
    {
        if (hud == null) return;

        if (hud.hint_button == null) return;

        print("hint count "+hint_count+" enable "+val);

        if (val)
        {
            hint_count--;
            if (hint_count <= 0)
            {
                hud.hint_button.renderer.enabled = true;
                MeshRenderer[] meshes = hud.hint_button.GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer m in meshes)
                {
                    m.renderer.enabled = true;
                }
            }
        }
        else
        {
            hint_count++;
            hud.hint_button.renderer.enabled = false;
            MeshRenderer[] meshes = hud.hint_button.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer m in meshes)
            {
                m.renderer.enabled = val;
            }
        }
    }

	public static bool HasItem(int item)
	{
		if (hud==null) return false;
		
		return hud.HasItem(item);
	}

	
	public static void Init()
	{
        if (name_res == null)
        {
            name_res = IOUtils.LoadResource("ItemNameShadow");
        }

		// The HUD is set up only if the prefab loads and carries a Hud component; only then are
		// the two notice animations hidden and the object kept across scene loads.
		if (hud==null) {
			Object t = IOUtils.LoadResource("HUD");
			if (t!=null) 
			{
				GameObject go = (GameObject)GameObject.Instantiate(t);
				hud = go.GetComponent<Hud>();
				if (hud!=null) {
					hud.name = "HUD";
					
					if (hud.new_journal_entry!=null)
					{
						hud.new_journal_entry.gameObject.active = false;
					}
					
					if (hud.new_objective!=null)
					{
						hud.new_objective.gameObject.active = false;
					}
					
					GameObject.DontDestroyOnLoad(go);
				}
			}
		} else {			
			hud.ChangeLevel();
		}

		// Counters restart each level, so hide requests left unmatched in the previous level do
		// not keep the HUD or hint button hidden.
		hud_count = 0;
        hint_count = 0;
        ItemPresent.instances = 0;
	}

    /// <summary>
    /// The top camera and zoom_top objects are destroyed explicitly along with the HUD object, and
    /// hud is cleared so a later Init builds a new one.
    /// </summary>
    public static void Uninit()
    {
        if (hud != null)
        {
            if (hud.top_camera != null)
            {
                GameObject.Destroy(hud.top_camera.gameObject);
                hud.top_camera = null;
            }
            if (hud.zoom_top != null)
            {
                GameObject.Destroy(hud.zoom_top.gameObject);
                hud.zoom_top = null;
            }
            GameObject.Destroy(hud.gameObject);
            hud = null;
        }
    }
	
	public static int getID(GameObject obj)
	{
		if (hud==null) return -1;
		
		return hud.getID(obj);
	}
	
	public static void AddItem(List<int> list)
	{
		if (hud!=null)
			hud.addHudItem(list);
	}
	
	public static void AddItem(int idx)
	{
		if (hud!=null)
			hud.addHudItem(idx);
	}
	
	public static void AddItemSilent(int idx)
	{
		if (hud!=null)
			hud.addHudItemSilent(idx);
	}
	
	public static void RemoveItem(int idx)
	{
		if (hud!=null)
			hud.removeHudItem(idx);
	}
	
	public static void ReleaseItem()
	{
		if (hud!=null)
			hud.ReleaseItem();
	}
	
	public static void EnableMenu(bool enable)
	{
		if (hud==null) return;
		
		hud.EnableMenu(enable);
	}

    public static void EnableJournal(bool enable)
    {
        if (hud == null)
            return;

        hud.EnableJournal(enable);
    }
	
	/// <summary>
	/// Same nesting rule as EnableHintButton: DisableHud runs on every disable, EnableHud only once
	/// hud_count falls to 0 or below.
	/// </summary>
	public static void EnableHud(bool enable)
	{
        print("hud count "+hud_count+" enable "+enable);

        if (hud == null)
            return;

        if (enable)
        {
            hud_count--;
            if (hud_count <= 0)
            {
                hud.EnableHud();
            }
        }
        else
        {
            hud_count++;
            hud.DisableHud();
        }
    }
	
	/// <summary>
	/// The notice is activated and its first animation played only when it exists and has at least
	/// one animation.
	/// </summary>
	public static void PlayNewObjective()
	{
		if (hud==null)
			return;

        if (hud.new_objective != null && hud.new_objective.animations.Length > 0)
        {
            hud.new_objective.gameObject.active = true;
            hud.new_objective.PlayAnim(0);
        }
	}
	
	public static void PlayNewJournalEntry()
	{
		if (hud==null)
			return;

        if (hud.new_journal_entry != null && hud.new_journal_entry.animations.Length > 0)
        {
            hud.new_journal_entry.gameObject.active = true;
            hud.new_journal_entry.PlayAnim(0);
        }
	}
	
	public static void Save()
	{
		if (hud==null)
			return;

		hud.Save();
	}
	
	public static void ShiftLeft()
	{
		if (hud==null)
			return;

		hud.ShiftItemsLeft();
	}
	
	public static void ShiftRight()
	{
		if (hud==null)
			return;

		hud.ShiftItemsRight();
	}
	
	public static void ScaleItem(int idx, float scale_val)
	{
		if (hud==null)
			return;

		hud.ScaleItem(idx, scale_val);
	}
}


/// <summary>
/// Shown after a delay, then moved in three legs: toward (10, 3) at 10 units per second, straight
/// up to y 10 at 50, then down to y -110 at 150. Each leg ends when MathUtils.Move returns false.
/// HudManager.hud must be set, since its sounds and ShowAddAnim are used.
/// </summary>
public class ItemPresent : MonoBehaviour
{
		/// <summary>
		/// Must be assigned before the last leg ends, when its renderer and collider are switched
		/// on.
		/// </summary>
		[HideInInspector]
	public GameObject obj_to_activate;
	
	Vector3 dest;
	
	float timer = 2.0f;
	
	int stage;

	public static int instances = 0;

	MeshRenderer[] renders = new MeshRenderer[0];

	void Awake()
	{
		stage = 0;
		// Stagger: with no live instances the first waits 0 s, the next 1 s, the third 2 s; the
		// count falls again as each item reaches the HUD.
		timer = instances*1.0f;
		instances++;

		renders = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer r in renders)
		{
			r.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		switch (stage)
		{
		case 0:
			timer-=Time.deltaTime;
			if (timer<=0)
			{
				stage = 1;
				foreach (MeshRenderer r in renders)
				{
					r.enabled = true;
				}
			
				dest = new Vector3(10,3,transform.position.z);
				
				AudioManager.PlayClip(HudManager.hud.sound_show_item, GameSound.SoundType.SoundType_FX, false);
			}
			break;
		case 1://move foward
		{
                bool arrived;
                Vector3 pos;
				arrived = MathUtils.Move(transform.position,dest, 10*Time.deltaTime, out pos );
                transform.position = pos;
				if (!arrived)
				{
					stage = 2;
					dest = new Vector3(transform.position.x,10,transform.position.z);
				}
			}
			break;
		case 2:	// move up
		{
                bool arrived;
                Vector3 pos;
                arrived = MathUtils.Move(transform.position, dest, 50 * Time.deltaTime, out pos);
                transform.position = pos;
				if (!arrived)
				{
					stage = 3;
					dest = new Vector3(transform.position.x,-110,transform.position.z);					
				}
			}
			break;
		case 3:	//move to hud
		{
                bool arrived;
                Vector3 pos;
                arrived = MathUtils.Move(transform.position, dest, 150 * Time.deltaTime, out pos);
                transform.position = pos;
				if (!arrived)
				{
					// On the final arrival the target item is revealed and made clickable, this
					// presenter is destroyed and the shared count lowered.
					HudManager.hud.ShowAddAnim(obj_to_activate);
					obj_to_activate.renderer.enabled = true;
					obj_to_activate.collider.enabled = true;
					Destroy(gameObject);
					instances--;
					AudioManager.PlayClip(HudManager.hud.sound_add_item, GameSound.SoundType.SoundType_FX, false);
				}
			}
			break;
		}
	}
}
