/*
 * Runs the player's item bar: a fixed number of on-screen slots (Visible_Items at item_positions)
 * shows a window of the ordered list of owned items (hud_items). Awake reads item definitions from
 * a tab-separated text block and restores piece counts stored under the profile name; Save writes
 * them back in the same index order. Adds and removals go through _AddItem and removeHudItem,
 * which update hud_items, fill or compact the slots, rebuild the caption and then call
 * CheckArrows. Paging or scrolling rewrites which items sit in the slots and parks the rest at
 * local x 1000. Each frame Update runs a swipe, a tap-to-use flow or a drag-to-use flow around the
 * static s_item, and dropping the item goes through ReleaseItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hud : MonoBehaviour
{
    /// <summary>
    /// Hidden in the inspector; when false, EnableMenu turns menu_button off after switching the
    /// Menu child on.
    /// </summary>
    [HideInInspector]
    public bool menu_status = true;

    /// <summary>
    /// With this set, removeHudItem takes one piece off a stack instead of removing the item, and a
    /// drag moves any item; cleared, only single-capacity items or full stacks get the finger
    /// offset and follow the pointer.
    /// </summary>
    public bool allow_multi = true;
    /// <summary>
    /// Adds a count suffix such as " (2/3)" to captions; display_name_count_single extends it to
    /// single pieces and display_name_capacity adds the "/capacity" part.
    /// </summary>
    public bool display_name_count = true;
    /// <summary>
    /// Chooses whole-page navigation (NextPage/PreviousPage) over one-item scrolling
    /// (MoveItemsLeft/Right) in the shift methods and in ShiftAfterRemove.
    /// </summary>
    public bool pages_items = true;

    [System.Serializable]
    public class Items
    {
        public int          id;
        public string       name;
        public string       display_name_single;
        public string       display_name_multiple;
    };

    /// <summary>
    /// Filled in Awake in text order, so an item's id equals its index here; storage keys in Save
    /// and Awake depend on that.
    /// </summary>
    public List<Items>  _items = new List<Items>();

    /// <summary>
    /// One entry per slot, rebuilt in Awake; entry i is drawn at item_positions[i] and null marks
    /// an empty slot.
    /// </summary>
    public List<GameObject> Visible_Items;
    /// <summary>
    /// All owned items in the order they were added; the visible window is always a run of
    /// consecutive entries from this list.
    /// </summary>
    public List<GameObject> hud_items;

    public float[] dot_pos = { -13.5f, 0, 12.5f };
    /// <summary>
    /// X positions for dot_glow, indexed by c_page in Update; a page past the end reuses the last
    /// entry.
    /// </summary>
    public float[] glow_pos = { -13.5f, 0, 12.5f };
	
    /// <summary>
    /// Number of slots; Awake builds this many positions and slots, and paging moves in steps of
    /// this size.
    /// </summary>
    public int Max_Visible_Items;

    /// <summary>
    /// Local position of slot 0; slot i adds i times items_pos_offset to x, so with the defaults
    /// slot 2 sits at (-12.5, -87.5, 0).
    /// </summary>
    public Vector3 start_pos_items = new Vector3(-62.5f, -87.5f, 0);
    public float items_pos_offset = 25f;

    /// <summary>
    /// Parent of the item objects; items are found by matching Items.name to a child name, and
    /// Update scans these children for a positive InventoryItem.timer.
    /// </summary>
    public GameObject _InventoryParrent;

    /// <summary>
    /// Switched on and off with all its descendants by EnableHud and DisableHud.
    /// </summary>
    public GameObject _backInventory;

    /// <summary>
    /// Page indicators set by item count in CheckArrows; Update also overrides page_dot1 every
    /// frame.
    /// </summary>
    public GameObject page_dot1;
    public GameObject page_dot2;
    public GameObject page_dot3;

    /// <summary>
    /// Moved along x in Update to mark the current page.
    /// </summary>
    public GameObject dot_glow;
    public GameObject dot_holder;
    /// <summary>
    /// Root whose active descendants WindowMode and HiddenObjectMode switch off.
    /// </summary>
    public GameObject to_disable_ho;

    /// <summary>
    /// Local slot positions, computed once in Awake.
    /// </summary>
    List<Vector3> item_positions;

    /// <summary>
    /// Records exactly the objects a mode switch turned off, so leaving the mode reactivates those
    /// and leaves objects that were already inactive alone.
    /// </summary>
    List<GameObject> list_disable_ho = new List<GameObject>();

    public PackedSprite new_journal_entry;
    public PackedSprite new_objective;

    public GameObject hint_button;
    public GameObject menu_button;

    /// <summary>
    /// Entering (true) deactivates every active object under to_disable_ho, including to_disable_ho
    /// itself since GetComponentsInChildren also returns the root's own Transform, and records
    /// them; leaving (false) reactivates only the recorded objects and clears the record.
    /// </summary>
    public void WindowMode(bool mode)
    {
        if (mode)
        {
            // A fresh record per entry means only objects this call disables are restored on
            // leaving.
            list_disable_ho = new List<GameObject>();
            Transform[] obj_trans = to_disable_ho.GetComponentsInChildren<Transform>();
            foreach (Transform p in obj_trans)
            {
                if (p.gameObject.active)
                {
                    p.gameObject.active = false;
                    list_disable_ho.Add(p.gameObject);
                }
            }
            // Turned on after the sweep, so they show in this mode even if the sweep just disabled
            // them; in that case leaving the mode keeps them on, as they are in the record.
            page_dot1.active = true;
            dot_holder.active = true;
        }
        else
        {
            foreach (GameObject j in list_disable_ho)
            {
                j.active = true;
            }
            list_disable_ho = new List<GameObject>();
        }
    }

    /// <summary>
    /// Same sweep and restore as WindowMode without the page dots; both modes share
    /// list_disable_ho, so leaving either restores whatever the most recent entry of either
    /// disabled.
    /// </summary>
    public void HiddenObjectMode(bool mode)
    {
        if (mode)
        {
            list_disable_ho = new List<GameObject>();
            Transform[] obj_trans = to_disable_ho.GetComponentsInChildren<Transform>();
            foreach (Transform p in obj_trans)
            {
                if (p.gameObject.active)
                {
                    p.gameObject.active = false;
                    list_disable_ho.Add(p.gameObject);
                }
            }
        }
        else
        {
            foreach (GameObject j in list_disable_ho)
            {
                j.active = true;
            }
            list_disable_ho = new List<GameObject>();
        }
    }

    /// <summary>
    /// Runs after Awake has restored saved items, and puts each owned item's sprite into its
    /// resting animation; items missing from the hierarchy or lacking either component are skipped.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < _items.Count; i++)
        {
            Transform obj_tr = _InventoryParrent.transform.FindChild(_items[i].name);
            if (obj_tr != null)
            {
                if (hud_items.Contains(obj_tr.gameObject))
                {
                    InventoryItem obj_ii = obj_tr.GetComponent<InventoryItem>();
                    PackedSprite obj_ps = obj_tr.GetComponent<PackedSprite>();
                    if (obj_ii != null && obj_ps != null)
                    {
                        SetStaticAnim(obj_ii, obj_ps);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the resting look from pieces and capacity: a stack of several pieces or a
    /// single-capacity item reverts to static, while a lone piece of a multi-capacity item plays
    /// "SingleStatic"; e.g. pieces 1, capacity 3 gives SingleStatic.
    /// </summary>
    void SetStaticAnim(InventoryItem inv, PackedSprite ps)
    {
        if (inv.pieces > 1)
		{
            ps.RevertToStatic();
		}
        else
        {
            if (inv.capacity > 1)
            {
               ps.PlayAnim("SingleStatic", 0);
            }
            else
            {
                ps.RevertToStatic();
            }
        }
    }

    /// <summary>
    /// Held-state counterpart of SetStaticAnim: stacks and single-capacity items get PlayAnim(0,
    /// 0), a lone piece of a multi-capacity item plays "SingleHover".
    /// </summary>
    void SetHoverAnim(InventoryItem inv, PackedSprite ps)
    {
        if (inv.pieces > 1)
        {
            ps.PlayAnim(0, 0);
        }
        else
        {
            if (inv.capacity > 1)
            {
                ps.PlayAnim("SingleHover", 0);
            }
            else
            {
                ps.PlayAnim(0, 0);
            }
        }
    }

    /// <summary>
    /// Re-enables rendering and collision on each filled slot; relies on Visible_Items holding
    /// Max_Visible_Items entries as Awake sets up.
    /// </summary>
    public void ChangeLevel()
    {
        for (int i = 0; i < Max_Visible_Items; i++)
        {
            if (Visible_Items[i] != null)
            {
                Visible_Items[i].renderer.enabled = true;
                Visible_Items[i].collider.enabled = true;
            }
        }
    }

    /// <summary>
    /// Order matters: cameras, then definitions, then slot layout, then saved items, since loading
    /// needs both _items and empty slots, and CheckArrows needs the final window.
    /// </summary>
    void Awake()
    {
        // The TopCamera instance is kept across scene loads only when it carries a Camera;
        // otherwise it stays bound to this scene.
        Object pref = Resources.Load("TopCamera");
        if (pref != null)
        {
            GameObject obj = (GameObject)Instantiate(pref);
            zoom_top = obj.GetComponent<Camera>();
            if(zoom_top != null)
            {
                DontDestroyOnLoad(obj);
            }
        }
        Object prefcamCA = Resources.Load("MainTop");
        if (prefcamCA != null)
        {
            GameObject obj = (GameObject)Instantiate(prefcamCA);
            top_camera = obj.GetComponent<Camera>();
            if (top_camera != null)
            {
                DontDestroyOnLoad(obj);
                // Runs only once the top camera exists, passing the Default layer as source and
                // MainTop as target for this HUD object's hierarchy.
                int top_layer = LayerMask.NameToLayer("MainTop");
                GameObjectsUtils.DeepChangeLayer(gameObject, LayerMask.NameToLayer("Default"), top_layer);
            }
        }


        // Each line of the block becomes one Items and the row index becomes its id, so reordering
        // the text changes ids and what saved entries refer to.
        List<string> lines = ReadFile.ReadBlock("texts_Common_EN", "# hud_items", "****");
        if (lines != null)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                // Empty fields are dropped, so runs of tabs act as one separator; e.g. "a\t\tb\tc"
                // yields [a, b, c].
                string[] sep = lines[i].Split('\t');

                List<string> params_list = new List<string>();
                for (int j = 0; j < sep.Length; j++)
                {
                    if (sep[j].Length != 0)
                    {
                        params_list.Add(sep[j]);
                    }
                }
                sep = null;
                Items it = new Items();

                it.id = i;
                // A line with no non-empty field leaves params_list empty and this index throws.
                it.name = params_list[0];

                int val;
                int count = params_list.Count;

                // A trailing integer selects the four-field layout: field 1 becomes the many-piece
                // and field 2 the one-piece caption; without it field 1 serves both. E.g. [a, Xs,
                // X, 3] gives single X and multiple Xs; [a, X] gives X for both.
                bool flag = int.TryParse(params_list[params_list.Count-1], out val);

                if (flag )
                    count -= 2;

                if (flag)
                {
                    it.display_name_single = params_list[2];
                    it.display_name_multiple = params_list[1];
                }
                else
                {
                    it.display_name_single = params_list[1];
                    it.display_name_multiple = params_list[1];
                }
                _items.Add(it);

                // Writes the row id into the matching object's InventoryItem.idx; definitions
                // without a matching child or component are still kept.
                Transform item = _InventoryParrent.transform.FindChild(it.name);
                if (item != null)
                {
                    InventoryItem inv = item.GetComponent<InventoryItem>();
                    if (inv != null)
                    {
                        inv.idx = it.id;
                    }
                }

            }
        }

        // The slot lists are recreated here, replacing any inspector contents; each slot starts
        // null so getSlot sees it as free. With 6 slots and the defaults, x runs -62.5, -37.5,
        // -12.5, 12.5, 37.5, 62.5.
        Visible_Items = new List<GameObject>();
        hud_items = new List<GameObject>();
        item_positions = new List<Vector3>();

        Vector3 next_wish = start_pos_items;
        for (int i = 0; i < Max_Visible_Items; i++)
        {
            item_positions.Add(next_wish);
            next_wish.x += items_pos_offset;
            Visible_Items.Add(null);
        }

        // s_item is static, so this also drops a held item left over from an earlier scene or
        // instance.
        s_item = null;
        phase = CurrentItemPhase.none;

        // Storage keys are profile name + "Items" for the count and that key + item index for each
        // piece count, the same scheme Save and EraseData use.
        string hudin = Profiles.GetCurrentProfileName() + "Items";
        if (IOUtils.Exists(hudin))
        {
            // The stored count indexes _items directly, so the text block must still have at least
            // that many rows.
            int count = IOUtils.ReadInt(hudin);
            for (int i = 0; i < count; i++)
            {
                int val = IOUtils.ReadInt(hudin + i);
                // Zero means not owned; any other value is restored as the piece count.
                if (val != 0)
                {
                    Items it = _items[i];
                    Transform item = _InventoryParrent.transform.FindChild(it.name);
                    if (item == null)
                    {
                        continue;
                    }
                    GameObject obj = item.gameObject;
                    InventoryItem inv = obj.GetComponent<InventoryItem>();
                    if (inv == null)
                    {
                        continue;
                    }
                    // Restored items are shown and clickable at once, unlike the fresh-add path of
                    // _AddItem; when every slot is full the item joins hud_items without a slot
                    // and waits for paging.
                    obj.active = true;
                    obj.renderer.enabled = true;
                    obj.collider.enabled = true;

                    hud_items.Add(obj);

                    int slot_in_list = getSlot();
                    if (slot_in_list >= 0)
                    {
                        obj.transform.localPosition = item_positions[slot_in_list];
                        Visible_Items[slot_in_list] = obj;
                    }

                    inv.pieces = val;

                    string display_text;

                    // Same caption rules as _AddItem except the plural applies above one piece;
                    // e.g. 3 pieces of capacity 5 with both flags set gives the many-piece name +
                    // " (3/5)".
                    if (val > 1)
                    {
                        display_text = it.display_name_multiple;
                    }
                    else
                    {
                        display_text = it.display_name_single;
                    }

                    if (display_name_count)
                    {
                        if (display_name_count_single || inv.pieces > 1)
                        {
                            display_text = display_text + " (" + inv.pieces;
                            if (display_name_capacity)
                            {
                                display_text = display_text + "/" + inv.capacity;
                            }
                            display_text += ")";
                        }
                    }

                    HudManager.CreateName(display_text, obj.transform);
                }
            }
        }

        CheckArrows();
		
    }

    /// <summary>
    /// True only when the id is defined, its object exists under _InventoryParrent and that object
    /// is in hud_items; the piece count is not checked.
    /// </summary>
    public bool HasItem(int id)
    {
        Items it = getItem(id);
        if (it == null)
        {
            return false;
        }
        Transform obj = _InventoryParrent.transform.FindChild(it.name);
        return obj != null && hud_items.Contains(obj.gameObject);
    }

    /// <summary>
    /// Writes one entry per definition index: pieces when above one, 1 for an owned item with one
    /// piece or fewer, 0 otherwise; the count is written last and tells Awake and EraseData how
    /// many entries to read.
    /// </summary>
    public void Save()
    {
        string hudin = Profiles.GetCurrentProfileName() + "Items";
        for (int i = 0; i < _items.Count; i++)
        {
            Transform item = _InventoryParrent.transform.FindChild(_items[i].name);
            if (item != null)
            {
                if (hud_items.Contains(item.gameObject))
                {
                    InventoryItem inv = item.GetComponent<InventoryItem>();
                    if (inv != null)
                    {
                        if (inv.pieces > 1)
                        {
                            IOUtils.Store(hudin + i, inv.pieces);
                        }
                        else
                        {
                            IOUtils.Store(hudin + i, 1);
                        }
                        // Skips the zero write below, which catches every not-owned or missing
                        // case.
                        continue;
                    }
                }
            }
            IOUtils.Store(hudin + i, 0);
        }
        IOUtils.Store(hudin, _items.Count);
    }

    /// <summary>
    /// Needs no Hud instance; does nothing when the count key is absent and deletes only entries
    /// below the stored count.
    /// </summary>
    public static void EraseData(string profile)
    {
        string hudin = profile + "Items";
        if (IOUtils.Exists(hudin))
        {
            int count = IOUtils.ReadInt(hudin);
            for (int i = 0; i < count; i++)
            {
                IOUtils.Delete(hudin + i);
            }
            IOUtils.Delete(hudin);
        }
    }

    /// <summary>
    /// Linear search by id; returns null for an unknown id, which callers treat as a missing item.
    /// </summary>
    Items getItem(int id)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i].id == id)
            {
                return _items[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Adds one piece without any presentation and then makes the object visible and clickable,
    /// which _AddItem's fresh-add path leaves off.
    /// </summary>
    public void addHudItemSilent(int id)
    {
        Items it = getItem(id);
        if (it == null)
        {
            print("item " + id + " not found");
            return;
        }
        Transform item = _InventoryParrent.transform.FindChild(it.name);
        if (item == null)
        {
            print("item " + it.name + " not found");
            return;
        }
        GameObject obj = item.gameObject;
        InventoryItem inv = obj.GetComponent<InventoryItem>();
        if (inv == null)
        {
            return;
        }
        _AddItem(it, obj, inv, 1);
        obj.active = true;
        obj.renderer.enabled = true;
        obj.collider.enabled = true;

    }
    /// <summary>
    /// Shared add step: a new item gets count pieces, is appended to hud_items hidden and
    /// unclickable, and takes the first free slot if any; an owned item instead gets count calls to
    /// addNewPiece. Either way the caption and resting animation are rebuilt and CheckArrows runs.
    /// </summary>
    void _AddItem(Items it, GameObject item, InventoryItem inv, int count)
    {
        if (!hud_items.Contains(item))
        {
            inv.pieces = count;

            item.active = true;
            // addHudItemSilent turns these back on right after this call; the presenting overloads
            // of addHudItem do not.
            item.renderer.enabled = false;
            item.collider.enabled = false;
            hud_items.Add(item);


            // getSlot gives -1 when all slots are taken; the item then keeps its old position
            // until paging places it.
            int slot_in_list = getSlot();
            if (slot_in_list >= 0)
            {
                item.transform.localPosition = item_positions[slot_in_list];

                Visible_Items[slot_in_list] = item;
            }


        }
        else
        {
            // Growth goes through addNewPiece once per piece instead of adding to pieces directly.
            for (int i = 0; i < count; i++)
            {
                inv.addNewPiece();
            }
        }

        // The one-piece name is used only at exactly one piece; e.g. 2 pieces with
        // display_name_count and display_name_capacity gives the many-piece name + "
        // (2/capacity)".
        string display_text = string.Empty;
        if (inv.pieces == 1)
        {
            display_text = it.display_name_single;
        }
        else
        {
            display_text = it.display_name_multiple;
        }
        if (display_name_count)
        {
            if (display_name_count_single || inv.pieces > 1)
            {
                display_text = display_text + " (" + inv.pieces;
                if (display_name_capacity)
                {
                    display_text = display_text + "/" + inv.capacity;
                }
                display_text += ")";
            }
        }

        HudManager.CreateName(display_text, item.transform);

        PackedSprite obj_ps = item.GetComponent<PackedSprite>();
        if (obj_ps != null)
        {
            SetStaticAnim(inv, obj_ps);
        }

        CheckArrows();

    }
    /// <summary>
    /// Returns the object's current piece count, or 0 for an unknown id, missing object or missing
    /// InventoryItem; ownership is not checked, and removeHudItem sets pieces to 0 on full removal.
    /// </summary>
    public int GetItemQuantity(int id)
    {
        Items it = getItem(id);
        if (it == null)
        {
            print("item " + id + " not found");
            return 0;
        }
        Transform item = _InventoryParrent.transform.FindChild(it.name);
        if (item == null)
        {
            print("item " + it.name + " not found");
            return 0;
        }
        GameObject obj = item.gameObject;
        InventoryItem inv = obj.GetComponent<InventoryItem>();
        if (inv == null)
        {
            return 0;
        }
        return inv.pieces;
    }

    /// <summary>
    /// Groups duplicate ids first in first-appearance order, e.g. [4, 7, 4] becomes ids [4, 7] with
    /// counts [2, 1]; each distinct id then gets one presentation and one _AddItem call with its
    /// count.
    /// </summary>
    public void addHudItem(List<int> list)
    {
        List<int> items = new List<int>();
        List<int> items_count = new List<int>();

        for (int i = 0; i < list.Count; i++)
        {
            int idx = -1;
            for (int j = 0; j < items.Count; j++)
            {
                if (items[j] == list[i])
                {
                    idx = j;
                    break;
                }
            }
            if (idx >= 0)
            {
                items_count[idx]++;
            }
            else
            {
                items.Add(list[i]);
                items_count.Add(1);
            }
        }
        for (int i = 0; i < items.Count; i++)
        {
            int id = items[i];
            Items it = getItem(id);
            if (it == null)
            {
                print("item " + id + " not found");
                continue;
            }
            Transform item = _InventoryParrent.transform.FindChild(it.name);
            if (item == null)
            {
                print("item " + it.name + " not found");
                continue;
            }
            GameObject obj = item.gameObject;
            InventoryItem inv = obj.GetComponent<InventoryItem>();
            if (inv == null)
            {
                continue;
            }
            // The clone is a display copy: its collider and InventoryItem are disabled and all its
            // text children, inactive ones included, switched off; the real object is passed on as
            // original.
            GameObject clone = (GameObject)Instantiate(obj);
            if (clone != null)
            {
                clone.GetComponent<BoxCollider>().enabled = false;
                clone.GetComponent<InventoryItem>().enabled = false;
                TextMesh[] tms = clone.GetComponentsInChildren<TextMesh>(true);
                foreach (TextMesh p in tms)
                {
                    p.gameObject.active = false;
                }
                // Counts above one get a prefix, e.g. 3 gives "3x " + the many-piece name.
                string txt = it.display_name_single;
                if (items_count[i] > 1)
                {
                    txt = items_count[i] + "x " + it.display_name_multiple;
                }


                presentItem(clone, txt, obj);
            }
            // Runs whether or not a clone was presented.
            _AddItem(it, obj, inv, items_count[i]);
        }
        items = null;
        items_count = null;
    }
    /// <summary>
    /// Single-piece form of the list overload: presents the one-piece name and adds one piece.
    /// </summary>
    public void addHudItem(int id)
    {
        Items it = getItem(id);
        if (it == null)
        {
            print("item " + id + " not found");
            return;
        }
        Transform item = _InventoryParrent.transform.FindChild(it.name);
        if (item == null)
        {
            print("item " + it.name + " not found");
            return;
        }
        GameObject obj = item.gameObject;
        InventoryItem inv = obj.GetComponent<InventoryItem>();
        if (inv == null)
        {
            return;
        }
        GameObject clone = (GameObject)Instantiate(obj);
        if (clone != null)
        {
            clone.GetComponent<BoxCollider>().enabled = false;
            clone.GetComponent<InventoryItem>().enabled = false;
            TextMesh[] tms = clone.GetComponentsInChildren<TextMesh>(true);
            foreach (TextMesh p in tms)
            {
                p.gameObject.active = false;
            }
            presentItem(clone, it.display_name_single, obj);
        }
        _AddItem(it, obj, inv, 1);
    }
    /// <summary>
    /// Takes one piece off a stack when allowed; otherwise removes the item: frees its slot,
    /// destroys its children, resets offset and collider, parks it at (1000, 1000, 1000), shifts
    /// later slots left, pulls in the next hidden item and may step the window back.
    /// </summary>
    public void removeHudItem(int id)
    {
        Items it = getItem(id);
        if (it == null)
        {
            print("item " + id + " not found");
            return;
        }
        Transform item = _InventoryParrent.transform.FindChild(it.name);
        if (item == null)
        {
            return;
        }
        GameObject obj = item.gameObject;
        if (obj == null)
        {
            return;
        }
        InventoryItem inv = obj.GetComponent<InventoryItem>();
        if (inv == null)
        {
            return;
        }

        Debug.LogWarning("removing item " + id + " pieces " + inv.pieces);

        // Only with allow_multi and more than one piece; e.g. 3 becomes 2 and keeps the many-piece
        // caption, 2 becomes 1 and switches to the one-piece caption.
        if (inv.pieces > 1 && allow_multi)
        {
            inv.pieces--;

            string display_text = it.display_name_single;
            if (inv.pieces > 1)
            {
                display_text = it.display_name_multiple;
            }
            if (display_name_count)
            {
                if (display_name_count_single || inv.pieces > 1)
                {
                    display_text = display_text + " (" + inv.pieces;
                    if (display_name_capacity)
                    {
                        display_text = display_text + "/" + inv.capacity;
                    }
                    display_text += ")";
                }
            }

            HudManager.CreateName(display_text, obj.transform);

            PackedSprite obj_ps = obj.GetComponent<PackedSprite>();
            if (obj_ps != null)
            {
                SetStaticAnim(inv, obj_ps);
            }
            return;
        }

        // From here the item is no longer owned, whatever its piece count was.
        inv.pieces = 0;

        hud_items.Remove(obj);

        int slot_in_list = getIndexInListFor(Visible_Items, obj);
        if (slot_in_list != -1)
        {
            Visible_Items[slot_in_list] = null;
        }

        // Destroy takes effect at the end of the frame, so the child count stays fixed during this
        // loop and indexing by i reaches every child.
        for (int i = 0; i < obj.transform.GetChildCount(); i++)
		{
            Destroy(obj.transform.GetChild(i).gameObject);
		}

        // The reset happens while the object is inactive; it is then reactivated at (1000, 1000,
        // 1000), outside the slot area.
        obj.active = false;
        obj.GetComponent<PackedSprite>().SetOffset(Vector3.zero);
        obj.GetComponent<BoxCollider>().center = Vector3.zero;
        CollidersUtils.NewSizeZ(obj.GetComponent<BoxCollider>(), 0);
        obj.transform.position = new Vector3(1000, 1000, 1000);
        obj.active = true;

        // Every slot after the freed one moves one step left and is repositioned, and the last
        // slot is emptied; e.g. slots [A, B, C] minus A give [B, C, null].
        if (slot_in_list >= 0)
        {
            for (int i = slot_in_list; i < Visible_Items.Count - 1; i++)
            {
                Visible_Items[i] = Visible_Items[i + 1];

                if (Visible_Items[i] != null)
                {
                    Visible_Items[i].transform.localPosition = item_positions[i];
                }
            }
            Visible_Items[Visible_Items.Count - 1] = null;
            if (hud_items.Count >= Max_Visible_Items)
            {// se as numero de itens no hud maior que a capacidade maxima
                // E.g. 3 slots, hud_items [A, B, C, D] with A removed: hud_items is [B, C, D],
                // slots [B, C, null], the last visible index is 1, so D (index 2) fills the last
                // slot.
                int pos = getLastVisibleItemPos();
                if (pos >= 0 && pos < hud_items.Count - 1)
                {//verifica se o ultimo item visivel na realidade nao eh o ultimo item no hud
                 //se for o caso coloca o proximo item na posição vaga

                    Visible_Items[Visible_Items.Count - 1] = hud_items[pos + 1];
                    Visible_Items[Visible_Items.Count - 1].transform.localPosition = item_positions[Visible_Items.Count - 1];
                }
            }

            // Steps back one page or one item when the removal left nothing worth showing in the
            // current window.
            if (ShiftAfterRemove())
            {
                ShiftItemsRight();
            }
        }

        CheckArrows();
    }

    /// <summary>
    /// In paged mode, true only when every slot is empty, e.g. after removing the last item of a
    /// page; in scroll mode, true when the last slot is empty and owned items exist before the
    /// first visible one.
    /// </summary>
    bool ShiftAfterRemove()
    {
        if (pages_items)
        {
            for (int i = 0; i < Max_Visible_Items; i++)
            {
                if (Visible_Items[i] != null)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            if (Visible_Items[Visible_Items.Count - 1] == null)
            {//se o ultimo item visivel for nulo e possivel que eu precise aumentar o scroll
                int pos = getFirsttVisibleItemPos();
                if (pos > 0)
                {//verifica se realmente existe algum item antes do primeiro item da lista.
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Leftmost null slot, or -1 when all are filled or the slot list is missing or empty.
    /// </summary>
    int getSlot()
    {
        if (Visible_Items != null && Visible_Items.Count > 0)
        {
            for (int i = 0; i < Visible_Items.Count; i++)
            {
                if (Visible_Items[i] == null)
                {
                    return i;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Largest hud_items index currently in a slot, or -1 when no owned item is visible.
    /// </summary>
    int getLastVisibleItemPos()
    {
        int pos = -1;
        for (int i = 0; i < hud_items.Count; i++)
        {
            if (Visible_Items.Contains(hud_items[i]))
            {
                pos = i;
            }
        }
        return pos;
    }

    /// <summary>
    /// Smallest hud_items index currently in a slot, or -1 when no owned item is visible.
    /// </summary>
    int getFirsttVisibleItemPos()
	{
		for (int i = 0; i < hud_items.Count; i++)
		{
            if (Visible_Items.Contains(hud_items[i]))
			{
				return i;
			}
		}
		return -1;
	}

    /// <summary>
    /// First index whose entry equals obj, or -1.
    /// </summary>
    int getIndexInListFor(List<GameObject> list, GameObject obj)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == obj)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Recomputes both scroll flags from the visible window: enable_scroll_right (shown by
    /// arrow_left) when owned items exist before the first visible one, enable_scroll_left (shown
    /// by arrow_right) when they exist after the last visible one; then sets the page dots by item
    /// count.
    /// </summary>
    void CheckArrows()
    {
        Debug.Log("check arrows");
        int firstvisible = -1;
        for (int i = 0; i < hud_items.Count; i++)
        {
            if (Visible_Items.Contains(hud_items[i]))
            {
                firstvisible = i;
                break;
            }
        }
        enable_scroll_right = (firstvisible > 0);
        // Unity's object-to-bool test skips an arrow that is unassigned or destroyed.
        if(arrow_left)
        {
            arrow_left.active = enable_scroll_right;
            Debug.Log("enable scroll right");
        }
        int lastVisible = -1;
        for (int i = 0; i < hud_items.Count; i++)
        {
            if (Visible_Items.Contains(hud_items[i]))
            {
                lastVisible = i;
            }
        }
        // E.g. 8 items with indices 0 to 5 visible gives true; with nothing visible lastVisible is
        // -1 and the flag is false.
        enable_scroll_left = (lastVisible >= 0 && lastVisible < hud_items.Count - 1);

        if(arrow_right)
        {
            arrow_right.active = enable_scroll_left;
        }

        Debug.LogWarning("curent page" + c_page);

        // Up to 6 items shows only dot 2, 7 to 12 dots 1 and 2, 13 or more all three.
        if (hud_items.Count > 6 && hud_items.Count < 13)
        {
            page_dot1.active = true;
            page_dot2.active = true;
            page_dot3.active = false;
        }
        else if (hud_items.Count >= 13)
        {
            page_dot1.active = true;
            page_dot2.active = true;
            page_dot3.active = true;
        }
        else if (hud_items.Count <= 6)
        {
            page_dot1.active = false;
            page_dot2.active = true;
            page_dot3.active = false;
        }
    }

    /// <summary>
    /// Advances c_page and fills slot i with hud_items[first visible + Max_Visible_Items + i],
    /// emptying slots past the end; e.g. 6 slots, 10 items, first visible 0: slots get items 6 to 9
    /// and two nulls. No check for a further page is made here; Update calls it only when
    /// enable_scroll_left is set.
    /// </summary>
    void NextPage()
    {
        c_page++;
        int firstvisible = getFirsttVisibleItemPos();
        for (int i = 0; i < Max_Visible_Items; i++)
        {
            int pos = firstvisible + Max_Visible_Items + i;
            if (pos >= 0 && pos < hud_items.Count)
            {
                Visible_Items[i] = hud_items[pos];
                Visible_Items[i].transform.localPosition = item_positions[i];
            }
            else
            {
                Visible_Items[i] = null;
            }
        }

        // Items outside the window keep their y and z but move to local x 1000, out of the bar.
        for (int i = 0; i < hud_items.Count; i++)
        {
            if (!Visible_Items.Contains(hud_items[i]))
            {
                hud_items[i].transform.localPosition = new Vector3(1000, hud_items[i].transform.localPosition.y, hud_items[i].transform.localPosition.z);
            }
        }

    }

    /// <summary>
    /// Does nothing on page 0. Otherwise moves the window back by Max_Visible_Items from the first
    /// visible item; when none is visible it shows the last Max_Visible_Items items, e.g. 8 items
    /// and 6 slots gives items 2 to 7.
    /// </summary>
    void PreviousPage()
    {
        if (c_page <= 0)
            return;
        c_page -= 1;

        int firstvisible = getFirsttVisibleItemPos();
        if (firstvisible >= 0)
        {
            for (int i = 0; i < Max_Visible_Items; i++)
            {
                int pos = firstvisible - Max_Visible_Items + i;
                // Slots whose source index falls outside hud_items keep their previous content.
                if (pos >= 0 && pos < hud_items.Count)
                {
                    Visible_Items[i] = hud_items[pos];
                    Visible_Items[i].transform.localPosition = item_positions[i];
                }
            }
        }
        else
        {
            firstvisible = hud_items.Count - Max_Visible_Items;

            for (int i = 0; i < Max_Visible_Items; i++)
            {
                int pos = firstvisible + i;
                if (pos >= 0 && pos < hud_items.Count)
                {
                    Visible_Items[i] = hud_items[pos];
                    Visible_Items[i].transform.localPosition = item_positions[i];
                }
            }
        }

        for (int i = 0; i < hud_items.Count; i++)
        {
            if (!Visible_Items.Contains(hud_items[i]))
            {
                hud_items[i].transform.localPosition = new Vector3(1000, hud_items[i].transform.localPosition.y, hud_items[i].transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Scrolls forward one item: the window becomes the Max_Visible_Items items ending at last
    /// visible + 1; e.g. 4 slots, 10 items, last visible 3: items 1 to 4 fill slots 0 to 3. Does
    /// nothing when the last owned item is already visible.
    /// </summary>
    void MoveItemsLeft()
    {
        int lastVisible = getLastVisibleItemPos();
        if (lastVisible != -1 && lastVisible < hud_items.Count - 1)
        {
            int j = 0;
            for (int i = lastVisible + 2 - Max_Visible_Items; i < lastVisible + 2; i++)
            {
                if (i >= hud_items.Count)
                {
                    break;
                }
                Visible_Items[j] = hud_items[i];

                Visible_Items[j].transform.localPosition = item_positions[j];
                j++;
            }
            for (int i = 0; i < hud_items.Count; i++)
            {
                if (!Visible_Items.Contains(hud_items[i]))
                {
                    hud_items[i].transform.localPosition = new Vector3(1000, hud_items[i].transform.localPosition.y, hud_items[i].transform.localPosition.z);
                }
            }
        }
    }
    /// <summary>
    /// Scrolls back one item, refilling slots from first visible - 1; e.g. 4 slots, first visible
    /// 3: items 2 to 5. Stops at the end of hud_items, leaving later slots unchanged, and does
    /// nothing when item 0 is already visible.
    /// </summary>
    void MoveItemsRight()
    {
        int subCursor = getFirsttVisibleItemPos();

        if (subCursor > 0)
        {
            int j = 0;
            for (int i = subCursor - 1; i < subCursor - 1 + Max_Visible_Items; i++)
            {
                if (i >= hud_items.Count)
                {
                    break;
                }
                Visible_Items[j] = hud_items[i];
                Visible_Items[j].transform.localPosition = item_positions[j];

                j++;
            }
            for (int i = 0; i < hud_items.Count; i++)
            {
                if (!Visible_Items.Contains(hud_items[i]))
                {
                    hud_items[i].transform.localPosition = new Vector3(1000, hud_items[i].transform.localPosition.y, hud_items[i].transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// Forward step by page or by item per pages_items, then arrows and dots are recomputed.
    /// </summary>
    public void ShiftItemsLeft()
    {
        if (pages_items)
        {
            NextPage();
        }
        else
        {
            MoveItemsLeft();
        }
        CheckArrows();
    }

    /// <summary>
    /// Backward counterpart of ShiftItemsLeft.
    /// </summary>
    public void ShiftItemsRight()
    {
        if (pages_items)
        {
            PreviousPage();
        }
        else
        {
            MoveItemsRight();
        }
        CheckArrows();
    }

    /// <summary>
    /// Sets a uniform local scale on an owned item; unknown ids, missing objects and unowned items
    /// are ignored.
    /// </summary>
    public void ScaleItem(int idx, float scale_val)
    {
        Items it = getItem(idx);
        if (it == null)
        {
            return;
        }
        Transform item = _InventoryParrent.transform.FindChild(it.name);
        if (item == null)
        {
            return;
        }
        GameObject obj = item.gameObject;
        if (!hud_items.Contains(obj))
        {
            return;
        }

        obj.transform.localScale = new Vector3(scale_val, scale_val, scale_val);
    }

    public void DisableHud()
    {
        if (_backInventory != null)
        {
            _backInventory.SetActiveRecursively(false);
        }
    }


    /// <summary>
    /// CheckArrows follows the recursive activation, putting arrows and page dots back to the
    /// states the current window calls for.
    /// </summary>
    public void EnableHud()
    {
        if (_backInventory != null)
        {
            _backInventory.SetActiveRecursively(true);
        }
        CheckArrows();

    }

    /// <summary>
    /// Switches the child named Menu and all its descendants; the menu_button check runs after that
    /// activation and so wins over it.
    /// </summary>
    public void EnableMenu(bool enable)
    {
        Transform menu = transform.FindChild("Menu");
        if (menu != null)
        {
            menu.gameObject.SetActiveRecursively(enable);
        }
        if (!menu_status && enable && menu_button != null)
        {
            menu_button.active = false;
        }
        
    }

    public void EnableJournal(bool enable)
    {
        Transform journal = transform.FindChild("Journal");
        if (journal != null)
        {
            journal.gameObject.SetActiveRecursively(enable);
        }
    }

    /// <summary>
    /// Tap-mode target search: among all ItemInteraction objects under the input position that
    /// accept the held item's id (CheckInteraction 0 or more), picks the one whose collider's far z
    /// face is lowest; e.g. centers z 5 and z 2 with extents 1 give -6 and -3, so the z 2 one wins.
    /// Returns null and -1 when nothing is held or nothing qualifies.
    /// </summary>
    ItemInteraction FindTouchItemCollision(out int out_idx)
    {
        int idx = -1;
        out_idx = idx;
        if (s_item == null)
        {
            return null;
        }

        ItemInteraction best = null;
        ItemInteraction[] arr = (ItemInteraction[])FindObjectsOfType(typeof(ItemInteraction));
        if (arr != null)
        {
            List<ItemInteraction> iis = new List<ItemInteraction>();
            List<int> ids = new List<int>();
            foreach (ItemInteraction p in arr)
            {
                if (InputManager.CheckTouch(InputManager.position, p.collider))
                {
                    int idx_test = p.CheckInteraction(getID(s_item));
                    if (idx_test >= 0)
                    {
                        iis.Add(p);
                        ids.Add(idx_test);
                    }
                }
            }
            // The best == null test makes the first candidate win whatever this starting value is.
            float best_z = -1;

            for (int i = 0; i < iis.Count; i++)
            {
                ItemInteraction ii = iis[i];
                float z = -ii.collider.bounds.center.z - ii.collider.bounds.extents.z;
                if (best == null || best_z < z)
                {
                    best = ii;
                    best_z = z;
                    idx = ids[i];
                }
                else if (best_z == z)
                {
                    float item_dst_to_cam = ii.collider.bounds.center.magnitude;
                    float item_best_to_cam = best.collider.bounds.center.magnitude;
                    if (item_dst_to_cam < item_best_to_cam)
                    {
                        best = ii;
                        best_z = z;
                        idx = ids[i];
                    }
                }
            }
        }
        out_idx = idx;
        return best;
    }

    /// <summary>
    /// Drag-mode target search: projects the held item's bounds through top_camera and each
    /// candidate's bounds through the camera for its layer, keeps candidates whose screen bounds
    /// intersect the item's and that accept its id, then picks the largest (item far z face -
    /// candidate far z face); ties go to the candidate centered nearest the item.
    /// </summary>
    ItemInteraction FindItemCollision(out int out_idx)
    {
        int idx = -1;
        out_idx = idx;
        if (s_item == null)
        {
            return null;
        }

        Bounds fat_bound = s_item.collider.bounds;

        Vector3 s_item_min = fat_bound.center - fat_bound.extents;
        Vector3 s_item_max = fat_bound.center + fat_bound.extents;

        Camera cam = GameObjectsUtils.FindCamera(s_item.gameObject.layer);
        // Returns nothing when no camera is found for the held item's layer.
        if (cam == null)
        {
            return null;
        }

        Vector3 s_screen_min = top_camera.WorldToScreenPoint(s_item_min);
        Vector3 s_screen_max = top_camera.WorldToScreenPoint(s_item_max);

        Bounds s_item_screen_bound = CollidersUtils.CreateBounds(s_screen_min, s_screen_max);

        ItemInteraction best = null;
        ItemInteraction[] arr = (ItemInteraction[])FindObjectsOfType(typeof(ItemInteraction));
        if (arr != null)
        {
            List<ItemInteraction> iis = new List<ItemInteraction>();
            List<int> ids = new List<int>();
            foreach (ItemInteraction p in arr)
            {
                Bounds p_bound = p.collider.bounds;

                Vector3 p_min = p_bound.center - p_bound.extents;
                Vector3 p_max = p_bound.center + p_bound.extents;

                // Candidates whose layer has no camera are skipped with a warning.
                Camera cam_test = GameObjectsUtils.FindCamera(p.gameObject.layer);
                if (cam_test == null)
                {
                    Debug.LogWarning("no camera found for " + p.name);
                    continue;
                }

                Vector3 p_min_screen = cam_test.WorldToScreenPoint(p_min);
                Vector3 p_max_screen = cam_test.WorldToScreenPoint(p_max);


                // Candidate screen bounds are flattened to z 0.
                p_min_screen.z = 0;
                p_max_screen.z = 0;

                Bounds p_bound_screen = CollidersUtils.CreateBounds(p_min_screen, p_max_screen);


                if (s_item_screen_bound.Intersects(p_bound_screen))
                {
                    int idx_test = p.CheckInteraction(getID(s_item));
                    if (idx_test >= 0)
                    {
                        iis.Add(p);
                        ids.Add(idx_test);
                    }
                }
            }
            float best_z = -1;
            
            for (int i = 0; i < iis.Count; i++)
			{
                ItemInteraction ii = iis[i];
                 float z = fat_bound.center.z + fat_bound.extents.z - ii.collider.bounds.center.z-ii.collider.bounds.extents.z;
				if (best == null || best_z<z)
				{
					best = ii;
					best_z = z;
                    idx = ids[i];
				}
                else if(best_z == z)
                {
                    float item_dst_to_cam = (fat_bound.center - ii.collider.bounds.center).magnitude;
                    float item_best_to_cam = (fat_bound.center - best.collider.bounds.center).magnitude;
                    if (item_dst_to_cam < item_best_to_cam)
                    {
                        best = ii;
                        best_z = z;
                        idx = ids[i];
                    }
                }
			}
        }

        out_idx = idx;
        return best;
    }

    /// <summary>
    /// Static, so shared by every Hud instance and set by the static DragItem; null means nothing
    /// is held and Update returns early.
    /// </summary>
    public static GameObject s_item = null;

    /// <summary>
    /// Ignored while another item is held; otherwise holds the item, puts the cursor into item mode
    /// and cancels a pending swipe.
    /// </summary>
    public static void DragItem(GameObject item)
    {
        if (s_item == null)
        {
            Cursors.mode_items = true;
            s_item = item;
            begin_scroll = false;
        }
    }

    /// <summary>
    /// Tap toggle: with a tap-held item, drops it (collider depth 0, resting animation, drag flags
    /// cleared, captions hidden, ZoomTop layer) without holding obj; otherwise holds obj, deepens
    /// its collider to 1000, plays the hover animation, stops panning and shows its captions.
    /// </summary>
    void ActivateItem(GameObject obj)
    {
        if (s_item != null && tap_mechanic)
        {
            tap_mechanic = false;
            check_end_tap = false;


            CollidersUtils.NewSizeZ(s_item.GetComponent<BoxCollider>(), 0);
            InventoryItem inv = s_item.GetComponent<InventoryItem>();
            PackedSprite ps = s_item.GetComponent<PackedSprite>();
            if (inv != null && ps != null)
            {
                SetStaticAnim(inv, ps);
            }

            phase = CurrentItemPhase.none;
            set_phase_begin = false;
            init_once = false;
            touchended = false;
            collisionWasMade = false;
            PinchZoom.pan_move = true;
            Cursors.mode_items = false;

            TextMesh[] txs = s_item.GetComponentsInChildren<TextMesh>();
            foreach(TextMesh t in txs)
            {
                t.renderer.enabled = false; 
            }
            s_item.layer = LayerMask.NameToLayer("ZoomTop");
            s_item = null;
        }
        else
        {
            s_item = obj;
            CollidersUtils.NewSizeZ(s_item.GetComponent<BoxCollider>(), 1000);

            // check_end_tap starts false so the release of the tap that picked the item up does
            // not count as using it.
            tap_mechanic = true;
            check_end_tap = false;

            InventoryItem inv = s_item.GetComponent<InventoryItem>();
            PackedSprite ps = s_item.GetComponent<PackedSprite>();
            if (ps != null)
            {
                SetHoverAnim(inv, ps);
            }

            PinchZoom.pan_move = false;
            Cursors.mode_items = true;
            TextMesh[] txs = s_item.GetComponentsInChildren<TextMesh>();
            foreach (TextMesh t in txs)
            {
                t.renderer.enabled = true;
            }
            
        }
    }

    /// <summary>
    /// Static so DragItem can cancel it; set by BeginScroll and consumed by Update's swipe
    /// handling.
    /// </summary>
    static bool begin_scroll = false;
    Vector2 m_scroll_start;


    /// <summary>
    /// Per frame: page indicators, pending swipe, then exactly one of: tap pickup with nothing
    /// held, tap resolution with a tap-held item, or the drag phases; each branch returns early.
    /// </summary>
    void Update()
    {
        // Overrides the page_dot1 state CheckArrows set, from whether the owned items fill the
        // slots.
        if (hud_items.Count >= Max_Visible_Items)
        {
            page_dot1.active = true;
        }
        else
        {
            page_dot1.active = false;
        }

        float glow_x = 0;
        // Clamps the page to the last glow position; e.g. c_page 5 with three entries gives 12.5.
        if (c_page >= glow_pos.Length)
        {
            glow_x = glow_pos[glow_pos.Length - 1];
        }
        else
        {
            glow_x = glow_pos[c_page];
        }

        dot_glow.transform.position = new Vector3(glow_x, dot_glow.transform.position.y, dot_glow.transform.position.z);

        // A pending swipe ends when input stops; otherwise the pointer's side of the screen picks
        // the direction, e.g. on a 1024-wide screen x 300 steps back and x 800 steps forward, each
        // only when its flag allows.
        if (begin_scroll)
        {
            if (InputManager.inputCount == 0)
            {
                begin_scroll = false;
            }
            else
            {
                if (enable_scroll_right)
                {
                    if (InputManager.position.x < Screen.width / 2)
                    {
                        begin_scroll = false;
                        ShiftItemsRight();
                    }
                }
                if (enable_scroll_left)
                {
                    if (InputManager.position.x > Screen.width / 2)
                    {
                        begin_scroll = false;
                        ShiftItemsLeft();
                    }
                }
            }
        }

        // With nothing held, once input is released the first inventory child with a positive
        // timer is picked up through ActivateItem and its timer set to -1.
        if (s_item == null)
        {
            if (InputManager.inputCount == 0)
            {
                for (int i = 0; i < _InventoryParrent.transform.GetChildCount(); i++)
                {
                    Transform tr = _InventoryParrent.transform.GetChild(i);
                    InventoryItem inv = tr.GetComponent<InventoryItem>();
                    if (inv.timer > 0)
                    {
                        inv.timer = -1;
                        ActivateItem(tr.gameObject);
                        return;
                    }
                }
            }

            return;
        }

        // With a tap-held item: input down arms check_end_tap; on the next release another child
        // with a positive timer makes ActivateItem drop the held item, otherwise the release point
        // is tested for a target, which gets Action, or a miss effect is spawned, and the hold
        // ends.
        if (tap_mechanic)
        {
            if (InputManager.inputCount == 0)
            {
                for (int i = 0; i < _InventoryParrent.transform.GetChildCount(); i++)
                {
                    Transform tr = _InventoryParrent.transform.GetChild(i);
                    InventoryItem inv = tr.GetComponent<InventoryItem>();
                    if (inv.timer > 0)
                    {
                        inv.timer = -1;
                        ActivateItem(tr.gameObject);
                        return;
                    }
                }

                if (check_end_tap)
                {
                    check_end_tap = false;

                    int idx = -1;

                    ItemInteraction obj = FindTouchItemCollision(out idx);
                    if (obj != null)
                    {
                        obj.Action(idx);
                    }
                    else
                    {
                        Object pf = IOUtils.LoadResource("WrongTap_don't need this");
                        if (pf != null)
                        {
                            GameObject go = Instantiate(pf) as GameObject;

                            // Places the miss effect under the release point using its layer's
                            // camera, keeping the prefab's own z.
                            Camera cam = GameObjectsUtils.FindCamera(go.layer);

                            Vector3 pos = go.transform.position;
                            pos = cam.ScreenToWorldPoint(InputManager.position);
                            pos.z = go.transform.position.z;
                            go.transform.position = pos;
                        }
                    }
                    // Same cleanup as ActivateItem's drop branch, done inline.
                    tap_mechanic = false;
                    CollidersUtils.NewSizeZ(s_item.GetComponent<BoxCollider>(), 0);
                    InventoryItem inv = s_item.GetComponent<InventoryItem>();
                    PackedSprite ps = s_item.GetComponent<PackedSprite>();
                    if (inv != null && ps != null)
                    {
                        SetStaticAnim(inv, ps);
                    }

                    phase = CurrentItemPhase.none;
                    set_phase_begin = false;
                    init_once = false;
                    touchended = false;
                    collisionWasMade = false;
                    s_item.layer = LayerMask.NameToLayer("ZoomTop");
                    Cursors.mode_items = false;

                    TextMesh[] txs = s_item.GetComponentsInChildren<TextMesh>();
                    foreach (TextMesh t in txs)
                    {
                        t.renderer.enabled = false;
                    }
                    
                    s_item = null;
                    PinchZoom.pan_move = true;
                    return;
                }
            }
            else
            {
                check_end_tap = true;
            }
            return;
        }
		
        // Phases: the first input frame gives Begin (set_phase_begin remembers it), later input
        // frames give Move, the first release after that gives End, and further released frames
        // give none.
        if (InputManager.inputCount == 0)
        {
            if (set_phase_begin)
            {
                set_phase_begin = false;
                phase = CurrentItemPhase.End;
            }
            else
            {
                phase = CurrentItemPhase.none;
            }
        }
        else
        {
            if (!init_once)
            {
                init_once = true;
                set_phase_begin = true;
                phase = CurrentItemPhase.Begin;
            }
            else
            {
                phase = CurrentItemPhase.Move;
            }
        }

        switch (phase)
        {
            case CurrentItemPhase.Begin:

                InventoryItem inv = s_item.GetComponent<InventoryItem>();
                // Finger offset and enlarged collider apply when allow_multi is set, the item has
                // capacity 1, or its stack is full; e.g. capacity 3 with 2 pieces and allow_multi
                // off gets neither, and Move leaves it in place.
                if (allow_multi || inv.capacity == 1 || inv.pieces == inv.capacity)
                {
                    setFingerOffset(true);
                    float it_w = s_item.GetComponent<PackedSprite>().width;
                    float it_h = s_item.GetComponent<PackedSprite>().height;
                    CollidersUtils.NewSizeZ(s_item.GetComponent<BoxCollider>(), 1000);
                    CollidersUtils.NewSizeY(s_item.GetComponent<BoxCollider>(), it_h);
                    CollidersUtils.NewSizeX(s_item.GetComponent<BoxCollider>(), it_w);
                }

                InventoryItem inv2 = s_item.GetComponent<InventoryItem>();

                // Remembered so the item can snap back to its slot when the drag ends.
                inv2.initpos = s_item.transform.localPosition;

                TextMesh[] txs = s_item.GetComponentsInChildren<TextMesh>();
                foreach (TextMesh t in txs)
                {
                    t.renderer.enabled = true;
                }

                PackedSprite ps = s_item.GetComponent<PackedSprite>();
                if (ps != null)
                {
                    SetHoverAnim(inv2, ps);
                }
                
                PinchZoom.pan_move = false;

                // The Cursors layer also decides which camera Move uses to place the item.
                s_item.layer = LayerMask.NameToLayer("Cursors");
                break;
            case CurrentItemPhase.Move:


                InventoryItem inv3 = s_item.GetComponent<InventoryItem>();
                if (allow_multi || inv3.capacity == 1 || inv3.pieces == inv3.capacity)
                {
                    // The pointer's screen x and y are paired with the item's world z as depth; if
                    // no camera is found for the layer, currentPos keeps its last value.
                    currentScreenPos = new Vector3(InputManager.position.x, InputManager.position.y, s_item.transform.position.z);

                    Camera cam = GameObjectsUtils.FindCamera(s_item.layer);
                    if (cam != null)
                    {
                        currentPos = cam.ScreenToWorldPoint(currentScreenPos);
                        currentPos.z = s_item.transform.position.z;
                    }


                    s_item.transform.position = currentPos;
                }

                // Captions hide once the item is above world y -85.
                if (s_item.transform.position.y > -85)
                {
                    TextMesh[] txs_move = s_item.GetComponentsInChildren<TextMesh>();
                    foreach (TextMesh t in txs_move)
                    {
                        t.renderer.enabled = false;
                    }

                }

                int idx = -1;
                ItemInteraction obj = FindItemCollision(out idx);

                // When the target under the item changes, the old one gets EndHover before
                // item_collision switches; the current target gets ItemHover every Move frame.
                if (item_collision != obj)
                {
                    if (item_collision != null)
                    {
                        item_collision.EndHover();
                    }
                    item_collision = obj;

                }

                if (obj != null)
                {
                    obj.ItemHover();
                }
                break;
            // At release a found target gets Action with the index its CheckInteraction returned,
            // and collisionWasMade suppresses the wrong-use message.
            case CurrentItemPhase.End:
                TextMesh[] txs2 = s_item.GetComponentsInChildren<TextMesh>();
                foreach (TextMesh t in txs2)
                {
                    t.renderer.enabled = false;
                }

                touchended = true;

                int idx2 = -1;
                ItemInteraction obj2 = FindItemCollision(out idx2);
                if (obj2 != null)
                {
                    collisionWasMade = true;
                    obj2.Action(idx2);
                }


                break;
            case CurrentItemPhase.none:
                break;
        }

        // Runs in the same frame as End. A drop without a target that lifted the item more than 8
        // local units above initpos shows the wrong-use message; e.g. from y -87.5 to -70 is 17.5
        // up.
        if (touchended)
        {
            if (!collisionWasMade)
            {
                float pos = s_item.transform.localPosition.y - s_item.GetComponent<InventoryItem>().initpos.y;
                if (pos > 8)
                {
                    MessageManager.ShowWrongMessage();
                }
            }


            // An item used up by the action (no pieces left) stays where removal put it instead of
            // snapping back.
            if (s_item != null && s_item.active)
            {
                if (s_item.GetComponent<InventoryItem>().pieces > 0)
                {
                    s_item.transform.localPosition = s_item.GetComponent<InventoryItem>().initpos;
                }
            }

            // Collider becomes 20 by 20 by 1 here; ReleaseItem then sets its depth to 0.
            CollidersUtils.NewSizeZ(s_item.GetComponent<BoxCollider>(), 1);
            CollidersUtils.NewSizeY(s_item.GetComponent<BoxCollider>(), 20);
            CollidersUtils.NewSizeX(s_item.GetComponent<BoxCollider>(), 20);

            ReleaseItem();
            return;
        }
    }

    /// <summary>
    /// Ends any hold: clears offset, collider center and depth, restores the resting animation and
    /// ZoomTop layer, clears s_item and every drag flag, re-enables cursors and panning and ends
    /// any hover. Does nothing when no item is held.
    /// </summary>
    public void ReleaseItem()
    {
        if (s_item == null)
            return;
        s_item.GetComponent<PackedSprite>().SetOffset(Vector3.zero);
        s_item.GetComponent<BoxCollider>().center = Vector3.zero;
        CollidersUtils.NewSizeZ(s_item.GetComponent<BoxCollider>(), 0);

        InventoryItem inv = s_item.GetComponent<InventoryItem>();
        PackedSprite ps = s_item.GetComponent<PackedSprite>();
        if (inv != null && ps != null)
        {
            SetStaticAnim(inv, ps);
        }
        s_item.layer = LayerMask.NameToLayer("ZoomTop");
        s_item = null;
        phase = CurrentItemPhase.none;
        set_phase_begin = false;
        init_once = false;
        touchended = false;
        collisionWasMade = false;
        Cursors.is_enabled = true;
        PinchZoom.pan_move = true;
        if (item_collision != null)
        {
            item_collision.EndHover();
        }
        item_collision = null;
        Cursors.mode_items = false;
    }

    /// <summary>
    /// true shifts sprite and collider center by (0, 15, -1) and moves the first caption to local y
    /// 28; false resets sprite and collider only, leaving the caption where it is.
    /// </summary>
    void setFingerOffset(bool off)
    {
        Vector3 offset = new Vector3(0, 15, -1);
        if (off)
        {
            if (s_item)
            {
                s_item.GetComponent<PackedSprite>().SetOffset(offset);
                s_item.GetComponent<BoxCollider>().center = offset;
                TextMesh tm = s_item.GetComponentInChildren<TextMesh>();
                if (tm != null)
                {
                    tm.transform.localPosition = new Vector3(0, 28, tm.transform.localPosition.z);
                }
            }
        }
        else
        {
            if (s_item)
            {
                s_item.GetComponent<PackedSprite>().SetOffset(Vector3.zero);
                s_item.GetComponent<BoxCollider>().center = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Translate-style presentation: puts the clone at (0, 0, -300), attaches an ItemNamePresent
    /// instance with the name in every TextMesh, moves the clone's hierarchy to ZoomTop and adds
    /// ItemPresent with the real object as obj_to_activate; the name prefab is loaded once and
    /// cached.
    /// </summary>
    private void TranslateItem(GameObject clone, string objname, GameObject original)
    {
        clone.transform.position = new Vector3(0f, 0f, -300f);

        if (present_name == null)
        {
            present_name = IOUtils.LoadResource("ItemNamePresent");
        }
        if (present_name != null)
        {
            GameObject name_obj = (GameObject)Instantiate(present_name);
            TextMesh[] tms = name_obj.GetComponentsInChildren<TextMesh>();
            foreach (TextMesh tm in tms)
            {
                tm.text = objname;
            }
            name_obj.transform.parent = clone.transform;
        }

        GameObjectsUtils.DeepSetLayer(clone, LayerMask.NameToLayer("ZoomTop"));

        ItemPresent ip = clone.AddComponent<ItemPresent>();
        ip.obj_to_activate = original;
    }

    /// <summary>
    /// Prefabs loaded on first use and reused; a failed load is retried on the next call.
    /// </summary>
    private Object present_item;
    private Object present_name;
    private Object add_item_anim;


    /// <summary>
    /// Spawns the add effect at obj's world position; does nothing if the prefab cannot be loaded.
    /// </summary>
    public void ShowAddAnim(GameObject obj)
    {
        if (add_item_anim == null)
        {
            add_item_anim = IOUtils.LoadResource("AddHudObject");
        }
        if (add_item_anim == null)
        {
            return;
        }
        GameObject anim = (GameObject)Instantiate(add_item_anim);
        anim.transform.position = obj.transform.position;
    }

    /// <summary>
    /// Message-style presentation: instantiates PresentNewItem, records it in HudManager.present,
    /// moves it to ZoomTop, offsets it by 3 z units per existing PresentItem instance so popups do
    /// not share a depth, updates collider ignore state, activates its direct children, fills the
    /// itemname text, and parents the clone 2 z units below the popup.
    /// </summary>
    private void ShowMsgItem(GameObject clone, string objname)
    {

        if (present_item == null)
        {
            present_item = Resources.Load("PresentNewItem");
        }
        if (present_item == null)
        {
            return;
        }
        GameObject pres_obj = (GameObject)Instantiate(present_item);

        HudManager.present = pres_obj;

        int layer = LayerMask.NameToLayer("ZoomTop");


        GameObjectsUtils.DeepSetLayer(pres_obj, layer);

        Vector3 pos = pres_obj.transform.position;
        pos.z -= 3*PresentItem.instances;
        pres_obj.transform.position = pos;
        CollidersUtils.UnignoreItems();
        CollidersUtils.AddIgnoreTree(pres_obj);
        CollidersUtils.StackCollidersDisable();
        for (int i = 0; i < pres_obj.transform.GetChildCount(); i++)
        {
            Transform t = pres_obj.transform.GetChild(i);

            t.gameObject.active = true;

            if (t.name.Equals("itemname"))
            {
                t.GetComponent<TextMesh>().text = objname;
            }
            if (t.name.Equals("newitemfound"))
            {
                t.GetComponent<TextMesh>().text = GameTexts.GetText(0, 5, 100);
            }
        }
        if (clone != null)
        {
            clone.transform.parent = pres_obj.transform;
            clone.transform.position = new Vector3(0, 0, pres_obj.transform.position.z - 2);
        }
        
    }

    /// <summary>
    /// Chooses how presentItem shows a newly added item.
    /// </summary>
    public enum DisplayItemType
    {
        DisplayType_Message,
        DisplayType_Translate,
    };
    public DisplayItemType display_type;

    /// <summary>
    /// Sends the clone to the message or translate presentation per display_type; other values show
    /// nothing.
    /// </summary>
    public void presentItem(GameObject clone, string objname, GameObject original)
    {
        switch (display_type)
        {
            case DisplayItemType.DisplayType_Message:
                ShowMsgItem(clone, objname);
                break;
            case DisplayItemType.DisplayType_Translate:
                TranslateItem(clone, objname, original);
                break;
        }
    }

    public bool display_name_count_single = true;
    public bool display_name_capacity = true;

    /// <summary>
    /// Current page in paged mode; NextPage raises it, PreviousPage lowers it but stops at 0, and
    /// Update positions dot_glow from it.
    /// </summary>
    int c_page = 0;

    public GameObject arrow_left;
    public GameObject arrow_right;

    /// <summary>
    /// Written by CheckArrows, read by Update's swipe: enable_scroll_left means later items exist
    /// (forward), enable_scroll_right means earlier ones exist (back).
    /// </summary>
    bool enable_scroll_left = false;
    bool enable_scroll_right = false;

    /// <summary>
    /// Target currently hovered during a drag; ReleaseItem ends its hover.
    /// </summary>
    ItemInteraction item_collision = null;

    /// <summary>
    /// Drag state; ActivateItem, the tap-end branch of Update and ReleaseItem reset these flags
    /// together.
    /// </summary>
    CurrentItemPhase phase;
    bool init_once = false;
    bool set_phase_begin = false;
    bool touchended = false;
    bool collisionWasMade = false;
    Vector3 currentScreenPos;
    Vector3 currentPos;

    public AudioClip sound_show_item;
    public AudioClip sound_add_item;

    public bool move_inventory = false;

    /// <summary>
    /// Matches by exact object name, so an instantiated copy carrying Unity's "(Clone)" suffix gets
    /// -1.
    /// </summary>
    public int getID(GameObject obj)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i].name.Equals(obj.name))
            {
                return _items[i].id;
            }
        }
        return -1;
    }

    /// <summary>
    /// Created in Awake from the MainTop prefab; FindItemCollision projects the held item through
    /// it.
    /// </summary>
    [HideInInspector]
    public Camera top_camera;
    /// <summary>
    /// Created in Awake from the TopCamera prefab and kept across scenes.
    /// </summary>
    [HideInInspector]
    public Camera zoom_top;

    /// <summary>
    /// tap_mechanic marks an item held by tap rather than drag; check_end_tap is armed once input
    /// is seen after pickup.
    /// </summary>
    bool tap_mechanic = false;
    bool check_end_tap = false;

    /// <summary>
    /// Arms a swipe that Update resolves by screen side while input lasts, storing where it began.
    /// </summary>
    public void BeginScroll()
    {
        begin_scroll = true;
        m_scroll_start = InputManager.position;
    }
}
