/*
 * Runs one hidden-object minigame window. Show opens it, chooses the groups of child objects to
 * find (or restores them through ReadKeys), deals them into stacks, and builds a zoom camera, an
 * optional frame and name labels in one of three layouts chosen by list_type. Taps arrive in
 * FindObject, which counts found objects, moves each stack on to its next group, and updates,
 * moves or removes labels. Update checks every frame whether all groups are found; if so it adds a
 * completion prefab and calls Finish, whose delayed Close removes everything Show built and
 * advances current_play_count. SaveHO, ReadKeys and DeleteKeys share one key layout in IOUtils
 * storage that records each object as an index among the window's direct children, and the static
 * hidden_object points at the open window from Show until Close.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Object = UnityEngine.Object;

/// <summary>
/// Holds one stack of groups to find, in order. Only the group at index 0 is active, with colliders
/// and a visible label, and the next group takes its place once it is found.
/// </summary>
public class StackObject
{
    public List<GroupObject> items = new List<GroupObject>();
}

[ExecuteInEditMode]
public class HiddenObject : MonoBehaviour
{
	//---Singleton---
	public static HiddenObject hidden_object = null;
	//---hid_types---
	public static int list_type = 0; //0 stack, 1 pages, 2 scrolling list
	//---hid_types---
	public static int found_type = 1;
	//---list_types---
	public static int stack_size = 15;
	//---Singleton---
	public static int not_used_hint_count = 0; //for 1 and 5 hint achievements
    //---list_types---
    //---page_list---
    private static float list_x = -43;
    /// <summary>
    /// Layout constants for the paged (type 1) and scrolling (type 2) label rows. Labels step right
    /// by list_x_offset or pages_x_offset, the first half go on row list_y1 and the rest on
    /// list_y2, and twice pages_x_offset is the width of one page of two labels.
    /// </summary>
    private static float list_x_offset = 65;
    private static float list_y1 = -85;
    private static float list_y2 = -93;
    private static float pages_x = -43;
    private static float pages_x_offset = 75;
    //---page_list---
    
    //---chart---
    private static int chart_counter = 0;
    //---chart---
	
    public string items_file_name = String.Empty;
    public List<AudioClip> music = new List<AudioClip>();
    /// <summary>
    /// Keys matched against object names; item_names holds the display name at the same index, and
    /// Show fills both from the items file when item_names is empty.
    /// </summary>
    public List<string> item_objects = new List<string>();
    [HideInInspector]
    public List<string> item_names = new List<string>();
    /// <summary>
    /// Loads the profile's count of rounds finished without a hint; SaveHO writes the same key and
    /// EraseData removes it.
    /// </summary>
    public static void Init()
    {
        not_used_hint_count = IOUtils.ReadInt(Profiles.GetCurrentProfileName() + "NotUsedHintCount");
        print("hint count " + not_used_hint_count);
    }
	/// <summary>
	/// Because of ExecuteInEditMode this also runs in the editor, where it only pins the window to
	/// local z -100.
	/// </summary>
	void Start ()
    {
		if (Application.isEditor && !Application.isPlaying)
		{
			transform.localPosition = new Vector3(0f, 0f, -100f);
			return;
		}
	}
    /// <summary>
    /// Tells apart the windows of one scene in save keys; it is part of the key prefix built in
    /// SaveHO, ReadKeys and DeleteKeys.
    /// </summary>
    public int scene_ho_count = 0;
	/// <summary>
	/// One entry per play-through. current_play_count picks the active one and Close advances it
	/// after a completed round, so Show refuses to open once it reaches the array length.
	/// </summary>
	public MonoHiddenObject[] hidden_objects;
    public int current_play_count = 0;
    public bool skippable = false;
    public bool has_frame = false;
	[HideInInspector]
	public TapInteraction interaction_trigger = null;
    /// <summary>
    /// Stacks built by AddNewItem or restored by ReadKeys; an empty list makes Show draw a fresh
    /// selection.
    /// </summary>
    public List<StackObject> current_items = new List<StackObject>();
	[HideInInspector]
	private int current_stack = 0;
    /// <summary>
    /// found_items counts single objects found and max_items all objects of the round; both are
    /// saved per play-through.
    /// </summary>
    private int found_items = 0;
    private int max_items = 0;
    private int counter = 0;
    /// <summary>
    /// Slot of a stack that FindObject just removed, or -1; CreateStackNames uses it and sets it
    /// back to -1.
    /// </summary>
    private int temp_pos_list = -1;
	/// <summary>
	/// Deals groups round-robin: each call appends the group to the stack at the cursor and moves
	/// the cursor on, wrapping to 0 at stack_size. With stack_size 15 and 20 groups, stacks 0 to 14
	/// get one group each and stacks 0 to 4 get a second. A new stack is appended when the cursor
	/// equals the stack count.
	/// </summary>
	private void AddNewItem(GroupObject new_objects)
	{
		if(current_stack >= stack_size)
			current_stack = 0;
		if (current_stack >= current_items.Count)
		{
			StackObject record = new StackObject();
			current_items.Add(record);
		}
		StackObject current_record = current_items[current_stack++];
		current_record.items.Add(new_objects);
		if (new_objects.ho_group.Count > 1)
			new_objects.multiple = true;
		foreach (GameObject obj in new_objects.ho_group)
		{
			// Only the first group of a stack gets colliders, so groups queued behind it can't be
			// tapped until FindObject promotes them.
			if (current_record.items.Count == 1)
        		obj.AddComponent<BoxCollider>();
			ItemHiddenObject ihd = obj.AddComponent<ItemHiddenObject>();
			// The lookup key comes from the object name. For a name starting with "INV_" it is the
			// name minus its last six characters; otherwise it is the second-to-last '_' token, so
			// "Cup_Red_01" gives "Red". A name without '_' keeps an empty key.
			string[] temp = obj.name.Split(new char[] { '_' });
			string display = String.Empty;

			if (temp.Length > 1)
			{
				if (temp[0] == "INV")
				{
					display = obj.name.Remove(obj.name.Length - 6);
				}
				else
				{
					display = temp[temp.Length - 2];
				}
			}

			// The first match in the parallel item lists wins; with no match, display_name is left
			// as it was.
			for (int i = 0; i < item_objects.Count; i++)
			{
				if (display == item_objects[i])
				{
					ihd.display_name = item_names[i];
					break;
				}
			}
		}	
	}
	/// <summary>
	/// Sets a label's text after half a second; the paged layout uses this so the text changes once
	/// the list camera has moved to the label's page.
	/// </summary>
	private IEnumerator UpdateName(TextMesh text, string str)
	{
		yield return new WaitForSeconds(0.5f);
		text.text = str;
	}
	/// <summary>
	/// Handles a tap on a hidden object. Only the head groups of the first four stacks, whose
	/// labels are on screen, are searched, and a tap on anything else changes nothing. Tapping one
	/// object of a multi-object group removes it and rewrites the label's count. Tapping the last
	/// object marks the group found, promotes the stack's next group, and removes or hides the
	/// label according to list_type.
	/// </summary>
	public void FindObject(ItemHiddenObject new_item)
	{
		int imax;
		if(current_items.Count > 4)
			imax = 4; //stack_size * 2
		else
			imax = current_items.Count;
		for(int i = 0; i < imax; i++)
		{
			if (current_items[i].items.Count > 0)
			{
				GroupObject stack_object = current_items[i].items[0];
				foreach (GameObject crt in stack_object.ho_group)
				{
					if (crt == new_item.gameObject)
					{
						bool visible = true;
						found_items++;
						// found_items counts each object, so a group of three adds three over
						// three taps, matching how CreateHiddenObject sums max_items.
						if (stack_object.ho_group.Count > 1)
						{
							stack_object.ho_group.Remove(crt);
						}
						else
						{
							stack_object.found = true;
							// The found group is taken out only when another waits behind it; the
							// new head gets the colliders that AddNewItem held back.
							if (current_items[i].items.Count > 1)
							{
								current_items[i].items.Remove(stack_object);
								foreach (GameObject go in current_items[i].items[0].ho_group)
								{
									go.AddComponent<BoxCollider>();
								}
							}
							visible = false;
						}
						// Labels are matched to groups through HiddenObjectName.group_object, set
						// when the labels were built.
						Transform hud = transform.FindChild("Hud_ho");
						if (hud != null)
						{
							for (int j = 0; j < hud.GetChildCount(); j++)
							{
								GameObject hname = hud.GetChild(j).gameObject;
								HiddenObjectName hidden_name = hname.GetComponent<HiddenObjectName>();
								if (hidden_name != null && hidden_name.group_object == stack_object)
								{
									if (visible)
									{
										string display = String.Empty;
										// The lookup key is the first '_' token when any token is
										// "group", otherwise the full name of the group's first
										// object.
										string[] temp = stack_object.ho_group[0].name.Split(new char[] { '_' });
										bool group = false;
										foreach (string s in temp)
										{
											if (s == "group")
											{
												group = true;
												break;
											}
										}
										string name = stack_object.ho_group[0].name;
										if (group)
										{
											name = temp[0];
										}
										for (int k = 0; k < item_objects.Count; k++)
										{
											if (item_objects[k] == name)
											{
												display = item_names[k];
												string space = " ";
												// Up to two leading spaces are stripped from the
												// looked-up name, so " Key" and "  Key" both become
												// "Key".
												if (display[0].ToString().Equals(space))
												{
													if (display[1].ToString().Equals(space))
													{
														display = display.Remove(0, 2);
														Debug.LogWarning("obj"+ display);
													}
												else
												{
													{
														display = display.Remove(0, 1);
														Debug.LogWarning("obj"+ display);
													}
												}
												}
												break;
											}
										}
										if (list_type == 1)
										{
											Transform camera = transform.FindChild("HOListCamera");
											if (camera != null)
											{
												Vector3 camera_pos = camera.transform.position;
												// A page holds two labels and is 2 * pages_x_offset
												// wide. A label at x 107 gives (107 + 43) / 150 = 1,
												// so the camera moves to x 150, the start of page 1.
												int num = (int)((hname.transform.localPosition.x - pages_x) / (2 * pages_x_offset));
												camera_pos.x = pages_x_offset * num * 2;
												camera.transform.position = camera_pos;
											}
											// The label shows the old count until the camera has
											// moved; break ends the label search, since only one
											// label matches a group.
											StartCoroutine(UpdateName(hname.GetComponent<TextMesh>(), stack_object.ho_group.Count.ToString() + "x" + display));
											break;
										}
										hname.GetComponent<TextMesh>().text = stack_object.ho_group.Count.ToString() + "x" + display;
									}
									else
									{
										// Makes the label of the stack's new head visible, because
										// CreateStackNames hid every label but the head's.
										if (current_items[i].items.Count > 0)
										{
											GroupObject force_display_ho = current_items[i].items[0];
											for (int j1 = 0; j1 < hud.GetChildCount(); j1++)
											{
												GameObject hname1 = hud.GetChild(j1).gameObject;
												HiddenObjectName hidden_name1 = hname1.GetComponent<HiddenObjectName>();
												Debug.LogWarning("next_hname"+ hidden_name1);
												if (hidden_name1 != null && hidden_name1.group_object == force_display_ho)
												{
													hname1.renderer.enabled = true;
													break;
												}
											}
										}
										if (list_type == 1)
										{
											Transform camera = transform.FindChild("HOListCamera");
											if (camera != null)
											{
												Vector3 camera_pos = camera.transform.position;
												int num = (int)((hname.transform.localPosition.x - pages_x) / (2 * pages_x_offset));
												camera_pos.x = pages_x_offset * num * 2;
												camera.transform.position = camera_pos;
											}
											// In the paged layout the label is not destroyed but
											// left to DisplayAndDisable after half a second, so
											// the other labels keep their page positions.
											DisplayAndDisable disable = hname.AddComponent<DisplayAndDisable>();
											disable.time = 0.5f;
											break;
										}
										else if (list_type == 2)
										{
											// In the scrolling layout, labels on the same row to
											// the right of the found one move left by
											// list_x_offset to close the gap, and the slider's
											// right limit becomes the largest remaining x.
											for (int j1 = 0; j1 < hud.GetChildCount(); j1++)
											{
												GameObject hname1 = hud.GetChild(j1).gameObject;
												if(hname1 == hname)
													continue;
												else if (hname1.transform.localPosition.x <= hname.transform.localPosition.x)
													continue;
												else if (Mathf.Abs(hname1.transform.localPosition.y - hname.transform.localPosition.y) > 0.01f)
													continue;
												hname1.transform.localPosition = new Vector3(hname1.transform.localPosition.x - list_x_offset, hname1.transform.localPosition.y, hname1.transform.localPosition.z);
											}
											// max_x starts at 0, so the slider limit never goes
											// below 0 even when every remaining label lies left of
											// it.
											float max_x = 0;
											for (int k = 0; k < hud.GetChildCount(); k++)
											{
												GameObject hname1 = hud.GetChild(k).gameObject;
												if(hname1 == hname)
													continue;
												else if(hname1.transform.localPosition.x > max_x)
													max_x = hname1.transform.localPosition.x;
											}
											Transform camera = transform.FindChild("HOListCamera");
											if(camera != null)
											{
												Slide slider = camera.gameObject.GetComponent<Slide>();
												if(slider != null)
												{
													slider.UpdateMaxX(max_x);
												}
											}
										}
										// The stack and scrolling layouts play the marker and then
										// destroy the label through DestroyName.
										StartCoroutine("DestroyName", hname);
										break;
									}
								}
							}
						}
						print("found ho " + new_item.name);
						// Removing ItemHiddenObject keeps the same object from being counted
						// again.
						new_item.gameObject.AddComponent<FoundEffect>();
						Destroy(new_item.GetComponent<ItemHiddenObject>());
						// A found group is still in the list when it was the only one in its
						// stack, so the whole stack is removed here. temp_pos_list records its
						// slot for CreateStackNames. When a group under it came up instead, the
						// stack list is rebuilt too, since DestroyName removes every label.
						if (current_items[i].items[0].found)
						{
							temp_pos_list = i;
							Debug.LogWarning("temp_POs"+temp_pos_list);
							current_items.Remove(current_items[i]);
							StartCoroutine("CreateStackNamesRout");
						}
						else if (!visible && list_type == 0)
							StartCoroutine("CreateStackNamesRout");
						return;
					}
				}
			}
		}
	}
	/// <summary>
	/// Plays the found marker's animation, waits 0.7 seconds, then destroys every label under
	/// Hud_ho and the given one. In the stack layout, CreateStackNamesRout waits the same 0.7
	/// seconds before drawing the labels anew.
	/// </summary>
	private IEnumerator DestroyName(GameObject go)
	{
		Transform hud = transform.FindChild("Hud_ho");
		if(go.GetComponent<HiddenObjectName>() != null)
		{
			go.GetComponent<HiddenObjectName>().marker.active = true;
			go.GetComponent<HiddenObjectName>().marker.GetComponent<PackedSprite>().PlayAnim(0);
		}
		yield return new WaitForSeconds(0.7f);
		HiddenObjectName[] names = hud.GetComponentsInChildren<HiddenObjectName> ();
        foreach (HiddenObjectName l in names)
            Destroy(l.gameObject);
		GameObjectsUtils.DeepDestroy(go);
	}
    /// <summary>
    /// Keeps stack colliders off during the label swap, then rebuilds the labels.
    /// </summary>
    private IEnumerator CreateStackNamesRout()
    {
        CollidersUtils.StackCollidersDisable();
        yield return new WaitForSeconds(0.7f);
        CollidersUtils.StackCollidersEnable();
        CreateStackNames();
    }
	/// <summary>
	/// Picks this round's groups. imperative_objects come first, in order, up to find_items; then
	/// random groups are drawn without replacement from random_objects, skipping any already
	/// chosen, until find_items is reached or the pool is empty. With find_items 6, two imperative
	/// groups and ten random ones, four random groups are drawn. The chosen groups are dealt into
	/// stacks in random order, and max_items sums their object counts.
	/// </summary>
	private void CreateHiddenObject()
	{
		List <GroupObject> required_objects = new List<GroupObject>();
		int obj_counter = 0;
		max_items = 0;
		found_items = 0;
		for(int i = 0; i < hidden_objects[current_play_count].imperative_objects.Count; i++)
		{
			if(obj_counter >= hidden_objects[current_play_count].find_items)
				break;
			required_objects.Add(hidden_objects[current_play_count].imperative_objects[i]);
			obj_counter++;
		}
		List<GroupObject> optional_objects = new List<GroupObject>();
		optional_objects.AddRange(hidden_objects[current_play_count].random_objects);
		while(obj_counter < hidden_objects[current_play_count].find_items)
		{
			if(optional_objects.Count == 0)
				break;
			int index = UnityEngine.Random.Range(0, optional_objects.Count);
			GroupObject current_go = optional_objects[index];
			if(!required_objects.Contains(current_go))
			{
				required_objects.Add(current_go);
				obj_counter++;
			}
			optional_objects.RemoveAt(index);
		}
		optional_objects = null;
		while(required_objects.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, required_objects.Count);
			GroupObject go = required_objects[index];
			AddNewItem(go);
			max_items += go.ho_group.Count;
			required_objects.RemoveAt(index);
		}
	}
	/// <summary>
	/// Rebuilds tap components after ReadKeys restores a round. Every unfound group gets
	/// ItemHiddenObject on its objects, and the group at index 0 also gets a BoxCollider. Here the
	/// display name is looked up by the full object name, not by AddNewItem's key rule.
	/// </summary>
	private void RecreateHiddenObject()
 	{
		int new_max_items = 0;
		int stack_number = 0;
 		foreach (StackObject stack in current_items)
 		{
			for(int i = 0; i < stack.items.Count; i++)
 				{
				GroupObject go = stack.items[i];
				if(!go.found)
						{
					foreach(GameObject obj in go.ho_group)
							{
						if(i == 0)
							obj.AddComponent<BoxCollider>();
						ItemHiddenObject ihd = obj.AddComponent<ItemHiddenObject>();

						new_max_items++;
						for(int k = 0; k < item_objects.Count; k++)
						{
							if(obj.name == item_objects[k])
							{
								ihd.display_name = item_names[k];
								break;
							}
						}
					}
				}
			}
		}
	}
    private float max_width = 0;
    private float max_height = 0;
    /// <summary>
    /// Finds the largest width and the largest height of all PackedSprites under the window,
    /// inactive ones included, each scaled by its own localScale; the two maxima may come from
    /// different sprites. CreateFrame and CreateCamera size themselves from these values, so this
    /// must run first, as it does in Show.
    /// </summary>
    private void CalcMaxBounds()
    {
        max_width = 0;
        max_height = 0;
        PackedSprite[] renderers = GetComponentsInChildren<PackedSprite>(true);
        foreach (PackedSprite rend in renderers)
        {
            float width = rend.width * rend.gameObject.transform.localScale.x;
            if (width > max_width)
                max_width = width;
            float height = rend.height * rend.gameObject.transform.localScale.y;
            if (height > max_height)
                max_height = height;
        }
    }
    /// <summary>
    /// Places the FrameHO prefab around the content. Each piece sits at plus or minus half of
    /// max_width or max_height plus its FrameBounds offset, and the long edges are stretched to
    /// fit. Nothing is created when either bound is zero.
    /// </summary>
    private void CreateFrame()
    {
        // min_z starts at 0, so the frame sits at z min_z - 1, which is at most -1 and one unit
        // past the lowest child z.
        float min_z = 0;
        Transform[] trns = GetComponentsInChildren<Transform>(true);
        foreach (Transform trn in trns)
        {
            if(trn.localPosition.z < min_z)
                min_z = trn.localPosition.z;
        }
        Object o = IOUtils.LoadResource ("FrameHO");
        if (o == null)
            return;
        if (max_width > 0 && max_height > 0)
        {
            GameObject frame = (GameObject)Instantiate(o);
            frame.name = "Frame";
            frame.transform.parent = this.gameObject.transform;
            frame.transform.localPosition = new Vector3(0, 0, min_z - 1);
            FrameBounds fb = frame.GetComponent<FrameBounds>();
            PackedSprite bottom = frame.transform.FindChild("Bottom").GetComponent<PackedSprite>();
            bottom.transform.localPosition = new Vector3(fb.offset_center_left, -max_height / 2 + fb.offset_bottom, bottom.transform.localPosition.z);
            // This scale stretches the edge sprite to the content: with max_width 200, scale_width
            // 1 and a sprite 50 wide, the factor is 4.
            float factor = (max_width * fb.scale_width / bottom.width);
            print(max_width + " " + bottom.width + " " + factor);
            bottom.transform.localScale = new Vector3(factor, bottom.transform.localScale.y, bottom.transform.localScale.z);
            PackedSprite bottom_left = frame.transform.FindChild("BottomLeft").GetComponent<PackedSprite>();
            bottom_left.transform.localPosition = new Vector3(-max_width / 2 + fb.offset_left_edges, -max_height / 2 + fb.offset_bottom_edges, bottom_left.transform.localPosition.z);
            PackedSprite bottom_right = frame.transform.FindChild("BottomRight").GetComponent<PackedSprite>();
            bottom_right.transform.localPosition = new Vector3(max_width / 2 + fb.offset_right_edges, -max_height / 2 + fb.offset_bottom_edges, bottom_right.transform.localPosition.z);
            PackedSprite left = frame.transform.FindChild("Left").GetComponent<PackedSprite>();
            left.transform.localPosition = new Vector3(-max_width / 2 + fb.offset_left, fb.offset_center_top, left.transform.localPosition.z);
            factor = (max_height * fb.scale_height / left.height);
            left.transform.localScale = new Vector3(left.transform.localScale.x, factor, left.transform.localScale.z);
            PackedSprite right = frame.transform.FindChild("Right").GetComponent<PackedSprite>();
            right.transform.localPosition = new Vector3(max_width / 2 + fb.offset_right, fb.offset_center_top, right.transform.localPosition.z);
            factor = (max_height * fb.scale_height / right.height);
            right.transform.localScale = new Vector3(right.transform.localScale.x, factor, right.transform.localScale.z);
            PackedSprite top = frame.transform.FindChild("Top").GetComponent<PackedSprite>();
            top.transform.localPosition = new Vector3(fb.offset_center_left, max_height / 2 + fb.offset_top, top.transform.localPosition.z);
            factor = (max_width * fb.scale_width / top.width);
            top.transform.localScale = new Vector3(factor, top.transform.localScale.y, top.transform.localScale.z);
            PackedSprite top_left = frame.transform.FindChild("TopLeft").GetComponent<PackedSprite>();
            top_left.transform.localPosition = new Vector3(-max_width / 2 + fb.offset_left_edges, max_height / 2 + fb.offset_top_edges, top_left.transform.localPosition.z);
            PackedSprite top_right = frame.transform.FindChild("TopRight").GetComponent<PackedSprite>();
            top_right.transform.localPosition = new Vector3(max_width / 2 + fb.offset_right_edges, max_height / 2 + fb.offset_top_edges, top_right.transform.localPosition.z);
            PackedSprite close_button = frame.transform.FindChild("CloseButton").GetComponent<PackedSprite>();
            close_button.transform.localPosition = new Vector3(-max_width / 2 - fb.buttons_offset_x, max_height / 2 - fb.buttons_offset_y, close_button.transform.localPosition.z);
            PackedSprite help_button = frame.transform.FindChild("HelpButton").GetComponent<PackedSprite>();
            help_button.transform.localPosition = new Vector3(max_width / 2 + fb.buttons_offset_x, max_height / 2 - fb.buttons_offset_y, help_button.transform.localPosition.z);
        }
    }
    /// <summary>
    /// Removes both cameras that CreateCamera and CreateHONames add as children.
    /// </summary>
    private void DestroyCamera()
    {
        Transform trn = transform.FindChild("ZoomCamera");
        if (trn != null)
            Destroy(trn.gameObject);
        trn = transform.FindChild("HOListCamera");
        if (trn != null)
            Destroy(trn.gameObject);
    }
    /// <summary>
    /// Adds the zoom camera that draws the window's content, after asking DeepChangeLayer to move
    /// the window's objects from Default to Zoom. The viewport height is max_height over
    /// Area.max_height, centred and raised by 0.075, or the full height without a frame. The x
    /// position and width come only from the aspect ratio below.
    /// </summary>
    private void CreateCamera()
    {
        int zoom_layer = LayerMask.NameToLayer ("Zoom");
        if (zoom_layer < 0)
            return;
        Object o = Resources.Load ("ZoomCamera");
        if (o == null)
            return;
        GameObject camera = (GameObject)Instantiate (o);
        camera.name = "ZoomCamera";
        camera.transform.parent = this.transform;
        camera.transform.localPosition = new Vector3 (0, 0, -600);
        Camera cam = camera.GetComponent<Camera> ();
        if (cam == null)
            return;
        int default_layer = LayerMask.NameToLayer ("Default");
        GameObjectsUtils.DeepChangeLayer (this.gameObject, default_layer, zoom_layer);
        float set_x, set_y;
        float set_w = max_width / Area.max_width;
        float set_h = max_height / Area.max_height;
        float offset_y = 0.075f;
        if (this.has_frame == false)
        {
            set_h = 1;
            offset_y = 0;
        }
        set_x = ((1 - set_w) / 2f);
        set_y = ((1 - set_h) / 2f) + offset_y;
        // At aspect 1.6 the viewport is 0.68 wide from x 0.16. Each 0.1 below 1.6 moves x left by
        // 0.025 and widens it by 0.05, so 1.5 gives x 0.135 and width 0.73. Each 0.1 above 1.6
        // moves x right by 0.02 and narrows it by 0.04, so 1.7 gives x 0.18 and width 0.64.
        float aspect_ratio = cam.aspect;
        if (aspect_ratio == 1.6f)
        {
            set_w = 0.68f; //800
            set_x = 0.16f;
        }
        else if (aspect_ratio < 1.6f)
        {
            float factor = (1.6f - aspect_ratio) * 10;
            set_x = 0.16f - 0.025f * factor;
            set_w = 0.68f + 0.05f * factor;
        }
        else
        {
            float factor = (aspect_ratio - 1.6f) * 10;
            set_x = 0.16f + 0.02f * factor;
            set_w = 0.68f - 0.04f * factor;
        }
        cam.orthographicSize = 70;
        cam.rect = new Rect (set_x, set_y, set_w, set_h);
        // The camera's aspect is then fixed rather than taken from the chosen viewport.
        cam.aspect = 1.5533333f;
    }
    /// <summary>
    /// Opens the window for the current play-through. ReadKeys must run before the current_items
    /// check so a saved round is restored rather than drawn again, and CreateHOHud must run before
    /// CreateHONames because the labels are parented to Hud_ho. The method also clears completed
    /// and makes this the static hidden_object.
    /// </summary>
    public void Show()
    {
        if (current_play_count >= hidden_objects.Length)
        {
            Debug.LogError("can't show ho " + name);
            return;
        }
        CollidersUtils.UnignoreItems();
        CollidersUtils.AddIgnoreTree(HudManager.GetHud().gameObject);
        CollidersUtils.StackCollidersDisable();
        CollidersUtils.StoreStack();

        print("Showing ho window " + name);
        HudManager.EnableMenuButton(false);
        HudManager.hud.HiddenObjectMode(true);
        HintsManager.HideHint();
        // Scene pinch zoom is off while the window is open; Close turns it back on.
        PinchZoom pz = Camera.main.GetComponent<PinchZoom>();
        if (pz != null)
        {
            pz.enabled = false;
            pz.ResetPinch();
        }
        gameObject.active = true;
        hidden_objects[current_play_count].PlayAnims();
        // The name table is read once per window. Each line holds a key, then tab-separated parts
        // joined with spaces, so key Cup with parts Tea and Cup gives the name "Tea Cup".
        if (item_names.Count == 0)
        {
            List<string> lst = new List<string>();
            lst = ReadFile.initList("#" + items_file_name, "HiddenObjects", 100);
            if (lst != null)
            {
                foreach (string line in lst)
                {
                    string[] temp = line.Split(new char[] { '\t' });
                    string item_key = temp[0];
                    item_objects.Add(item_key);
                    string value = string.Empty;
                    for (int i = 1; i < temp.Length; i++)
                    {
                        value += temp[i];
                        if(i < temp.Length - 1)
                        {
                            value += " ";
                        }
                    }
                    item_names.Add(value);
                }
            }
        }
        CalcMaxBounds();
        ReadKeys();
        // Direct children in the entry's don't-enable list stay inactive; all others are switched
        // on.
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            GameObject ch = transform.GetChild(i).gameObject;
            if (hidden_objects[current_play_count].IsInDontEnableList(ch))
                continue;
            ch.active = true;
        }
        CreateHOHud();
        if (current_items.Count == 0)
            CreateHiddenObject();
        else 
            RecreateHiddenObject();
        if(has_frame)
            CreateFrame();
        CreateCamera();
        CreateHONames();
        HudManager.EnableHud(false);

        int outside_layer = LayerMask.NameToLayer("Default");

        // The frame and skip button go to ZoomTop, Hud_ho's Default objects go to HONames, and the
        // Hud_ho root itself goes to ZoomTop.
        if (has_frame)
        {
            Transform frame = transform.FindChild("Frame");
            if (frame != null)
            {
                int top_layer = LayerMask.NameToLayer("ZoomTop");
                GameObjectsUtils.DeepSetLayer(frame.gameObject, top_layer);
            }
        }

        Transform skip = transform.FindChild("skip_minigame");
        if (skip != null)
        {
            int top_layer = LayerMask.NameToLayer("ZoomTop");
            GameObjectsUtils.DeepChangeLayer(skip.gameObject, outside_layer, top_layer);
        }

        int zoom_layer = LayerMask.NameToLayer("ZoomTop");
        Transform ho_hud = transform.FindChild("Hud_ho");
        if (ho_hud != null)
        {
            int hiddennames_layer = LayerMask.NameToLayer("HONames");
            GameObjectsUtils.DeepChangeLayer(ho_hud.gameObject, outside_layer, hiddennames_layer);
            ho_hud.gameObject.layer = zoom_layer;
        }
        ExitHO exit = GetComponentInChildren<ExitHO>();
        if (exit != null)
        {
            exit.gameObject.layer = zoom_layer;
            exit.parent_ho = this;
        }
        HintsManager.SetLayer("Zoom");
        completed = false;
        hidden_object = this;
        Area.StopMusic ();
		// One clip is picked at random and kept in Area.minigame_clip so Close can stop it.
		if(music.Count > 0)
		{
			int num = UnityEngine.Random.Range(0, music.Count);
			Area.minigame_clip = music[num];
			AudioManager.PlayClip(music[num], GameSound.SoundType.SoundType_Music, true);
		}
    }
	/// <summary>
	/// Draws labels for up to four stacks in a 2 by 2 grid. Column x is -35 or 32 (i % 2 times 67
	/// added) and row y is -85 or -94, so stack 3 sits at (32, -94). Every unfound group of a stack
	/// gets a label one unit lower per depth, but only the first one is shown.
	/// </summary>
	private void CreateStackNames()
	{
		Transform hud = transform.FindChild("Hud_ho");
		Object o = IOUtils.LoadResource("HO_name");
		if(o == null)
			return;
		float init_pos_x = -70;
        float init_pos_y = -85;
        float init_pos_x2 = -65;
        float init_pos_x3 = -35;
        int imax;
        if(current_items.Count > 4)
            imax = 4; //stack_size * 2
        else
            imax = current_items.Count;
        // After FindObject removes a stack, the stack now at index 3, the first one that had no
        // slot, moves into the freed slot while the others keep theirs. With stacks A B C D E and
        // A found, the list B C D E becomes E B C D.
        if (current_items.Count > 4 && temp_pos_list >= 0)
        {
            StackObject stackobject = null;
            Debug.Log("current_items[3]" + current_items[3].items[0].ho_group[0].name);
            stackobject = current_items[temp_pos_list];
            current_items[temp_pos_list] = current_items[3];

            if (temp_pos_list == 0)
            {
                current_items[3] = current_items[2];
                current_items[2] = current_items[1];
                current_items[1] = stackobject;
            }
            else if (temp_pos_list == 1)
            {
                current_items[3] = current_items[2];
                current_items[2] = stackobject;
            }
            else if (temp_pos_list == 2)
            {
                current_items[2] = current_items[3];
                current_items[3] = stackobject;
            }
            else
            {
                current_items[3] = stackobject;
            }
            stackobject = null;
            temp_pos_list = -1;
        }

        for (int i = 0; i < imax; i++)
		{
			StackObject stack_record = current_items[i];
            float tempo_y, tempo_x;
            if (i > 3)
            {
                tempo_x = init_pos_x2 + (i % 2) * 50;
                tempo_y = init_pos_y - (i / 2) * 9;
            }
            else
            {
                tempo_x = init_pos_x3 + (i % 2) * 67;
                tempo_y = init_pos_y - (i / 2) * 9;
            }
			for (int j = 0; j < stack_record.items.Count; j++)
			{
				GroupObject ho_group = stack_record.items[j];
				if(!ho_group.found)
				{
					GameObject hname = (GameObject)Instantiate(o);
					hname.transform.parent = hud;
					// Deeper groups get a z nearer 0 than the head: with three groups, z is -3, -2
					// and -1.
					float tempo_z = j - stack_record.items.Count;
                    float tempo_y2 = tempo_y - j * 1f;

                    hname.transform.localPosition = new Vector3(tempo_x, tempo_y2, tempo_z);
					string display = String.Empty;

					for(int k = 0; k < item_objects.Count; k++)
					{
						if (item_objects[k] == ho_group.ho_group[0].name)
						{
							display = item_names[k];
							break;
						}
					}
					// A multi-object group shows its count and the first '_' token of its first
					// object's name, with a space before each inner capital, so three objects
					// named "RedApple_group_1" read "3xRed Apple". A single group uses the table
					// name for the full object name.
					if(ho_group.multiple)
					{
						string[] temp = ho_group.ho_group[0].name.Split(new char[] { '_' });
						string temp_name = temp[0];
						Debug.LogWarning("temp" +temp_name);
						Regex rgx = new Regex("(?!^)(?=[A-Z])");
						temp_name = rgx.Replace(temp_name, " ");
						temp[0] = temp_name;
						hname.GetComponent<TextMesh>().text = ho_group.ho_group.Count.ToString() + "x" + temp[0];
					}
					else
					{
						hname.GetComponent<TextMesh>().text = display;
					}
					if(j > 0)
						hname.renderer.enabled = false;
					hname.GetComponent<HiddenObjectName>().group_object = ho_group;
				}
			}
		}
	}
	/// <summary>
	/// Lays out labels for every unfound group of every stack in two rows, 75 apart, for the paged
	/// layout. Labels until half the stack count go on row list_y1, then x restarts at list_x on
	/// row list_y2, so with five one-group stacks, two labels go on top and three below. Adds
	/// PageScroll to Hud_ho, which Update polls to page the list camera.
	/// </summary>
	private void CreateScrollPageNames()
	{
		Object o = IOUtils.LoadResource("HO_name");
		if(o == null)
			return;
		HudHO hud = GetComponentInChildren<HudHO>();
		int counter = 0;
		float x_pos = pages_x;
        float max_x_pos = x_pos;
		for(int i = 0; i < current_items.Count; i++)
		{
			StackObject stack_record = current_items[i];
			for(int j = 0; j < stack_record.items.Count; j++)
			{
				GroupObject ho_group = stack_record.items[j];
				if(!ho_group.found)
				{
					GameObject hname = (GameObject)Instantiate(o);
					hname.transform.parent = hud.transform;
					string display = String.Empty;
					string[] temp = ho_group.ho_group[0].name.Split(new char[] { '_' });
					bool group = false;
					foreach (string s in temp)
					{
						if (s == "group")
						{
							group = true;
							break;
						}
					}
					string name = ho_group.ho_group[0].name;
					if (group)
					{
						name = temp[0];
					}
					for (int k = 0; k < item_objects.Count; k++)
					{
						if (item_objects[k] == name)
						{
							display = item_names[k];
							break;
						}
					}
					string to_add = string.Empty;
					if (ho_group.multiple)
					{
						to_add = ho_group.ho_group.Count.ToString() + "x" + display;
					}
					else
					{
						to_add = display;
					}
					hname.GetComponent<TextMesh>().text = to_add;
					hname.GetComponent<HiddenObjectName>().group_object = ho_group;
					float pos;
					if(counter < current_items.Count / 2)
					{
						pos = list_y1;
					}
					else
					{
						pos = list_y2;
					}
					if(x_pos > max_x_pos)
						max_x_pos = x_pos;
					hname.transform.localPosition = new Vector3(x_pos, pos, -1);
					x_pos += pages_x_offset;
					counter++;
					if (counter == current_items.Count / 2)
					{
						x_pos = list_x;
					}
				}
			}
		}
		Transform hud1 = transform.FindChild("Hud_ho");
        page_scroll = hud1.gameObject.AddComponent<PageScroll>();
	}
	/// <summary>
	/// Uses the same two-row layout for the scrolling list with a 65 step. The list camera gets a
	/// Slide bounded by list_x and the largest label x, HudHO keeps a reference to it, and
	/// FindObject later lowers that bound.
	/// </summary>
	private void CreateScrollListNames()
	{

		Object o = IOUtils.LoadResource("HO_name");
		if (o == null)
			return;
		HudHO hud = GetComponentInChildren<HudHO>();
		int counter = 0;
		float x_pos = list_x;
		float max_x_pos = x_pos;
		for (int i = 0; i < current_items.Count; i++)
		{
			StackObject stack_record = current_items[i];
			for (int j = 0; j < stack_record.items.Count; j++)
			{
				GroupObject ho_group = stack_record.items[j];
				if (!ho_group.found)
				{
					GameObject hname = (GameObject)Instantiate(o);
					hname.transform.parent = hud.transform;
					string display = String.Empty;
					string[] temp = ho_group.ho_group[0].name.Split(new char[] { '_' });
					bool group = false;
					foreach (string s in temp)
					{
						if (s == "group")
						{
							group = true;
							break;
						}
					}
					string name = ho_group.ho_group[0].name;
					if (group)
					{
						name = temp[0];
					}
					for (int k = 0; k < item_objects.Count; k++)
					{
						if (item_objects[k] == name)
						{
							display = item_names[k];
							break;
						}
					}
					string to_add = string.Empty;
					if (ho_group.multiple)
					{
						to_add = ho_group.ho_group.Count.ToString() + "x" + display;
					}
					else
					{
						to_add = display;
					}
					hname.GetComponent<TextMesh>().text = to_add;
					hname.GetComponent<HiddenObjectName>().group_object = ho_group;
					float pos;
					if (counter < current_items.Count / 2)
					{
						pos = list_y1;
					}
					else
					{
						pos = list_y2;
					}
					if (x_pos > max_x_pos)
						max_x_pos = x_pos;
					hname.transform.localPosition = new Vector3(x_pos, pos, -1);
					x_pos += list_x_offset;
					counter++;
					if (counter == current_items.Count / 2)
					{
						x_pos = list_x;
					}
				}
			}
		}
		Transform camera = transform.FindChild("HOListCamera");
		if (camera != null)
		{
            Slide slider =camera.gameObject.AddComponent<Slide>();
            slider.min_x = list_x;
			slider.max_x = max_x_pos;
            hud.slide_camera = slider;
		}
	}
	/// <summary>
	/// Adds the list camera, then the labels for the current list_type; if the prefab or its Camera
	/// is missing, no labels are drawn.
	/// </summary>
	private void CreateHONames()
	{
		Object o = Resources.Load ("HOListCamera");
        if (o == null)
            return;
		GameObject list_camera = (GameObject)Instantiate (o);
        list_camera.name = "HOListCamera";
        list_camera.transform.parent = this.transform;
        list_camera.transform.localPosition = new Vector3 (0, 0, list_camera.transform.position.z);
        Camera cam = list_camera.GetComponent<Camera>();
        if (cam == null)
            return;
		switch(list_type)
		{
		case 1:
			CreateScrollPageNames();
			break;
		case 2:
			CreateScrollListNames();
			break;
		default:
			CreateStackNames();
			break;
		}
	}
    /// <summary>
    /// Builds the label HUD at local z -400 and, for skippable windows, the skip button, which gets
    /// a reference to this window.
    /// </summary>
    private void CreateHOHud()
    {
        Object o = IOUtils.LoadResource("Hud_ho");
        if (o == null)
            return;
        GameObject hud = (GameObject)Instantiate(o);
        hud.transform.parent = this.transform;
        hud.name = "Hud_ho";
        hud.transform.localPosition = new Vector3(0, 0, -400);
        if (skippable)
        {
            Object o2 = Resources.Load ("skip_minigame");
            if (o2 == null)
                return;
            GameObject skip = (GameObject)Instantiate (o2);
            skip.name = "skip_minigame";
            skip.transform.parent = this.transform;
            SkipButton sk = skip.GetComponentInChildren<SkipButton>();
            if(sk != null)
            {
                sk.hidden_object = this;
            }
        }
    }
    /// <summary>
    /// Removes what CreateHOHud built.
    /// </summary>
    private void DestroyHOHud()
    {
        Transform hud = transform.FindChild("Hud_ho");
        if(hud != null)
        {
            GameObjectsUtils.DeepDestroy(hud.gameObject);
        }
        if (skippable)
        {
            Transform skip = transform.FindChild("skip_minigame");
            if(skip != null)
            {
                GameObjectsUtils.DeepDestroy(skip.gameObject);
            }            
        }
    }
    /// <summary>
    /// Recursively strips tap components and deactivates every descendant. Before each is
    /// deactivated, the entry is told which don't-enable children are active, through ShouldEnable,
    /// and which other children are inactive, through ShouldDisable.
    /// </summary>
    private void HideChildren(Transform root)
    {
        for (int i = 0; i < root.GetChildCount(); i++)
        {
            GameObject ch = root.GetChild(i).gameObject;
            bool has_ihd = ch.GetComponent<ItemHiddenObject>() != null;
            Destroy(ch.GetComponent<ItemHiddenObject>());
            if (has_ihd)
                Destroy(ch.GetComponent<BoxCollider>());
            if(ch.active)
            {
                if (hidden_objects[current_play_count].IsInDontEnableList(ch))
                    hidden_objects[current_play_count].ShouldEnable(ch);
            }
            else if (!hidden_objects[current_play_count].IsInDontEnableList (ch))
                hidden_objects[current_play_count].ShouldDisable (ch);
            ch.active = false;
            HideChildren(ch.transform);
        }
    }
    /// <summary>
    /// Tears down the window, reversing most of what Show did. After a completed round it
    /// deactivates interaction_trigger's object if one is set, marks the entry complete, counts a
    /// hintless finish, and moves to the next play-through with empty stacks. The next Show then
    /// draws a new selection unless saved keys exist for that play-through.
    /// </summary>
    public void Close()
    {
        print("Closing ho window " + name);
		AudioManager.StopClip(Area.minigame_clip);
		Area.PlayMusic();
        // DisplayAndDisable labels from the paged layout may still be waiting; they are destroyed
        // here.
        DisplayAndDisable[] ddas = GetComponentsInChildren<DisplayAndDisable>();
        foreach (DisplayAndDisable dda in ddas)
        {
            Destroy(dda.gameObject);
        }
        DestroyCamera();
        if (has_frame)
        {
            Transform frame = transform.FindChild("Frame");
            if (frame != null)
            {
                GameObjectsUtils.DeepDestroy(frame.gameObject);
            }
        }
        DestroyHOHud();
        HintsManager.SetLayer("Default");
        HudManager.EnableHud(true);
		HintsManager.HideHint();
        HideChildren(transform);
        gameObject.active = false;
        PinchZoom pz = Camera.main.GetComponent<PinchZoom>();
        if (pz != null)
        {
            pz.enabled = true;
        }
        HudManager.hud.HiddenObjectMode(false);
        HudManager.EnableMenuButton(true);
        CollidersUtils.StackCollidersEnable();
        CollidersUtils.StackCollidersEnable();
        CollidersUtils.StoreStack();

        if (completed)
        {
            if(interaction_trigger)
                interaction_trigger.gameObject.active = false;
            hidden_objects[current_play_count].Complete();
            if (!hidden_objects[current_play_count].used_hint)
            {
                not_used_hint_count++;
                // Reported only when the count reaches exactly 1 or 5; since the count only grows
                // until erased, each report fires once.
                if (not_used_hint_count == 1)
                    Achievements.Report(30);
                if (not_used_hint_count == 5)
                    Achievements.Report(31);
            }
            current_play_count++;
            current_items.Clear();
        }
        HintsManager.is_enabled = true;
        hidden_object = null;
		galdevexAndroid.needInterstiatialAfterAquisition = true;
    }
    private void ShowChart()
    {
        Debug.LogWarning("chart counter :" + chart_counter);
    }
	/// <summary>
	/// Saves every HiddenObject that Resources.FindObjectsOfTypeAll returns, inactive windows
	/// included.
	/// </summary>
	public static void Save()
	{
		HiddenObject[] hos = (HiddenObject[])Resources.FindObjectsOfTypeAll(typeof(HiddenObject));
		for(int i = 0 ;i < hos.Length; i++)
		{
			hos[i].SaveHO();
		}
	}
    public static void EraseData(string profile)
    {
        IOUtils.Delete(profile + "NotUsedHintCount");
    }
	/// <summary>
	/// Writes the round's progress under the prefix profile + level index + "HO" + scene_ho_count,
	/// and writes nothing until an object has been found. Old keys are deleted first. The prefix
	/// holds the stack count, prefix+i the group count of stack i, prefix+i#j the object count of
	/// group j, and prefix+i#j#k the child index of object k. Found groups get no object-count key,
	/// and ReadKeys marks a group found when its count reads zero.
	/// </summary>
	private void SaveHO()
	{
        if (found_items == 0)
            return;
        DeleteKeys(Profiles.GetCurrentProfileName(), Application.loadedLevel, this.scene_ho_count, current_play_count);
        IOUtils.Store(Profiles.GetCurrentProfileName() + "NotUsedHintCount", not_used_hint_count);
		string str = Profiles.GetCurrentProfileName() + Application.loadedLevel + "HO" + this.scene_ho_count;
		Debug.LogWarning("key" + str);
        if (current_play_count < hidden_objects.Length)
        {
            if (hidden_objects[current_play_count].used_hint)
            {
                IOUtils.Store(str + "UsedHints" + current_play_count, 1);
            }
        }
        Debug.LogWarning("maxitems" + max_items + "founditems" + found_items);
        IOUtils.Store(str + "MaxItems" + current_play_count, max_items);
        IOUtils.Store(str + "FoundItems" + current_play_count, found_items);
        IOUtils.Store (str, current_items.Count); //stacks x items x subitems x id in hierarchy
		for (int i = 0; i < current_items.Count; i++)
		{
			StackObject stack = current_items[i];
			IOUtils.Store(str + i, stack.items.Count);
			for (int j = 0; j < stack.items.Count; j++)
			{
				GroupObject go = stack.items[j];
                if (!go.found)
                {
                    IOUtils.Store(str + i + "#" + j, go.ho_group.Count);
                    for (int k = 0; k < go.ho_group.Count; k++)
                    {
                        // Stays -1 if the object is not a direct child; ReadKeys logs an error for
                        // such an index and skips it.
                        int child_index = -1;
                        for (int m = 0; m < transform.GetChildCount(); m++)
                        {
                            if (transform.GetChild(m).gameObject == go.ho_group[k])
                            {
                                child_index = m;
                                break;
                            }
                        }
                        IOUtils.Store(str + i + "#" + j + "#" + k, child_index);
                    }
                }
			}
		}
        // Stores the child indices of the entry's don't-enable children so ReadKeys can pass them
        // back to ShouldDisable.
        if (current_play_count < hidden_objects.Length)
        {
            int count = 0;
            for (int i = 0; i < transform.GetChildCount(); i++)
            {
                Transform ch = transform.GetChild(i);
                if (hidden_objects[current_play_count].IsInDontEnableList(ch.gameObject))
                {
                    IOUtils.Store(str + "DontEnable" + current_play_count + "#" + count, i);
                    count++;
                }
            }
            IOUtils.Store(str + "DontEnableCount" + current_play_count, count);
        }
	}
	/// <summary>
	/// Restores what SaveHO wrote for the current play-through. Missing keys leave max_items and
	/// found_items as they are and clear used_hint. A saved layout replaces current_items, which
	/// makes Show call RecreateHiddenObject instead of drawing a new round.
	/// </summary>
	private void ReadKeys()
	{
		string str = Profiles.GetCurrentProfileName() + Application.loadedLevel + "HO" + this.scene_ho_count;
		Debug.LogWarning("key" + str);
        if (IOUtils.Exists(str + "MaxItems" + current_play_count))
        {
            max_items = IOUtils.ReadInt(str + "MaxItems" + current_play_count);
            Debug.LogWarning("max_items" + max_items);
        }
        if (IOUtils.Exists(str + "FoundItems" + current_play_count))
        {
            found_items = IOUtils.ReadInt(str + "FoundItems" + current_play_count);
            Debug.LogWarning("FoundItems" + found_items);
        }
        if (IOUtils.Exists(str + "UsedHints" + current_play_count))
        {
            hidden_objects[current_play_count].used_hint = true;
        }
        else
            hidden_objects[current_play_count].used_hint = false;
        if (IOUtils.Exists(str + "DontEnableCount" + current_play_count))
        {
            int count = IOUtils.ReadInt(str + "DontEnableCount" + current_play_count);
            for (int i = 0; i < count; i++)
            {
                if (IOUtils.Exists(str + "DontEnable" + current_play_count + "#" + i))
                {
                    int child_index = IOUtils.ReadInt(str + "DontEnable" + current_play_count + "#" + i);
                    GameObject ch = transform.GetChild(child_index).gameObject;
                    hidden_objects[current_play_count].ShouldDisable(ch);
                }
            }
        }
		if(IOUtils.Exists(str))
		{
            current_items.Clear(); 
			int outer_count = IOUtils.ReadInt (str); //stacks
			for (int i = 0; i < outer_count; i++)
			{
				StackObject stack = new StackObject();
				current_items.Add(stack);
				int second_count = IOUtils.ReadInt(str + i); //itemsincurrentstack
				for (int j = 0; j < second_count; j++)
				{
					GroupObject go = new GroupObject();
					stack.items.Add(go);
					int child_count = IOUtils.ReadInt(str + i + "#" + j);
					// A group with more than one object counts as multiple; a zero count marks the
					// group found and gives it no objects.
					if(child_count > 1)
						go.multiple = true;
					else if(child_count == 0)
						go.found = true;
					for (int k = 0; k < child_count; k++) //ho_list
					{
						int child_index = IOUtils.ReadInt(str + i + "#" + j + "#" + k);
						if (child_index >= 0 && child_index < transform.GetChildCount())
						{
							GameObject ho = transform.GetChild(child_index).gameObject;
							go.ho_group.Add(ho);
						}
						else
						{
							Debug.LogError("error reading child for HO " + name);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Deletes one round's keys in the layout SaveHO uses. Each count is read before the keys it
	/// sizes, and the leaves are deleted before their count, since the count is the only way to
	/// find them.
	/// </summary>
	public static void DeleteKeys(string profile, int level, int count, int play_count)
	{
        string str = profile + level + "HO" + count;
        if (IOUtils.Exists(str + "UsedHints" + play_count))
        {
            IOUtils.Delete(str + "UsedHints" + play_count);
        }
		if(IOUtils.Exists(str + "MaxItems" + play_count))
		{
			IOUtils.Delete(str + "MaxItems" + play_count);
		}
        if (IOUtils.Exists(str + "FoundItems" + play_count))
        {
            IOUtils.Delete(str + "FoundItems" + play_count);
        }
        if (IOUtils.Exists(str + "DontEnableCount" + play_count))
        {
            int count2 = IOUtils.ReadInt(str + "DontEnableCount" + play_count);
            for (int j = 0; j < count2; j++)
            {
                IOUtils.Delete(str + "DontEnable" + play_count + "#" + j);
            }
            IOUtils.Delete(str + "DontEnableCount" + play_count);
        }
		if (IOUtils.Exists(str))
		{
			int count2 = IOUtils.ReadInt(str);
			for (int j = 0; j < count2; j++)
			{
				int count3 = IOUtils.ReadInt(str + j);
				for (int i = 0; i < count3; i++)
				{
					int count4 = IOUtils.ReadInt(str + j + "#" + i);
					for (int k = 0; k < count4; k++)
					{
						IOUtils.Delete(str + j + "#" + i + "#" + k);
					}
					IOUtils.Delete(str + j + "#" + i);
                }
				IOUtils.Delete(str + j);
			}
		}
	}
    public int FoundItems()
    {
        return found_items;
    }
    public int MaxItems()
    {
        return max_items;
    }
    /// <summary>
    /// True when every group of every stack is found, and also when there are no stacks.
    /// </summary>
    private bool Completed()
    {
        foreach (StackObject stack in current_items)
        {
            foreach (GroupObject go in stack.items)
            {
                if (!go.found)
                    return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Ends the round. Setting completed stops Update from finishing again, hints and stack
    /// colliders are turned off, and Close runs 2.5 seconds later.
    /// </summary>
    public void Finish()
    {
        completed = true;
        HintsManager.is_enabled = false;
        CollidersUtils.UnignoreItems();
        CollidersUtils.StackCollidersDisable();
		galdevexAndroid.showInterstitial(galdevexAndroid.AdSposts.postHO_adSpot);
        Invoke("Close", 2.5f);
        
    }
    [HideInInspector]
    public bool completed = false;
    private PageScroll page_scroll = null;
    /// <summary>
    /// The prefab shown on completion, loaded once and shared by all windows.
    /// </summary>
    static Object completed_res = null;
    /// <summary>
    /// Does nothing in edit mode. In play mode it pages the list camera when PageScroll asks, then
    /// checks each frame whether the round is complete.
    /// </summary>
    private void Update()
    {
        if (Application.isEditor && !Application.isPlaying)
        {
            return;
        }
        if (page_scroll != null)
        {
            Transform camera = transform.FindChild("HOListCamera");
            if (page_scroll.m_scroll_type == PageScroll.ScrollDirection.ScrollRight)
            {
                if(camera != null)
                {
                    Vector3 cam_pos = camera.transform.position;
                    // Pages move by 150 units. The right limit is pages_x plus pages_x_offset
                    // times find_items over 2: with eight items it is -43 + 300 = 257, so the
                    // camera can't move from 150 to 300. The left limit is 0.
                    cam_pos.x += 2 * pages_x_offset;
                    if(cam_pos.x <= pages_x + pages_x_offset * hidden_objects[current_play_count].find_items / 2)
                        camera.transform.position = cam_pos;
                }
                // The request is cleared whether or not the camera moved, so one swipe turns at
                // most one page.
                page_scroll.m_scroll_type = PageScroll.ScrollDirection.ScrollNone;
            }
            else if (page_scroll.m_scroll_type == PageScroll.ScrollDirection.ScrollLeft)
            {
                if (camera != null)
                {
                    Vector3 cam_pos = camera.transform.position;
                    cam_pos.x -= 2 * pages_x_offset;
                    if (cam_pos.x >= 0)
                        camera.transform.position = cam_pos;
                }
                page_scroll.m_scroll_type = PageScroll.ScrollDirection.ScrollNone;
            }
        }
        if (!completed && Completed())
        {            
            if (completed_res == null)
            {
                completed_res = IOUtils.LoadResource("HOCompleted");
            }
            if (completed_res != null)
            {
                GameObject completed = (GameObject)Instantiate(completed_res);
                completed.transform.parent = this.transform;
            }
            Finish();
        }
    }
    /// <summary>
    /// Resets the zoom camera's pinch; this and ZoomTo do nothing when the window has no ZoomCamera
    /// child.
    /// </summary>
    public void ResetZoomCamera()
    {
        Transform zoom_camera = transform.FindChild("ZoomCamera");
        if (zoom_camera != null)
        {
            zoom_camera.GetComponent<PinchZoom>().ResetPinch();
        }
    }
    public void ZoomTo(Vector3 pos) //position in screenspace
    {
        Transform zoom_camera = transform.FindChild("ZoomCamera");
        if (zoom_camera != null)
        {
            zoom_camera.GetComponent<PinchZoom>().ZoomTo(pos);
        }
    }
    
}
