/*
 * Shows this object's children as a popup seen through a dedicated zoom camera, optionally framed
 * by stretched sprite pieces, and tracks when the popup's puzzle is completed. Show pushes a
 * collider-disable level, turns on the HUD's window mode, enables the children it should, measures
 * the largest child sprite, builds the frame and camera viewport from that size and registers
 * itself in the static zoom_window. Update calls CustomUpdate and, when auto_close is set and
 * completion is reached, locks the buttons, plays a finish animation and schedules Close after 2.5
 * seconds. Close undoes Show, saves which children were inactive, restores the HUD and colliders,
 * and runs the action if completed. Subclasses hook in through the Custom* virtual methods.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ZoomWindow : MonoBehaviour {
  /// <summary>
  /// On each Show, every sprite here with at least one animation plays its animation 0.
  /// </summary>
  public List<PackedSprite> play_anims = new List<PackedSprite>();
  public EventCondition condition;
  public EventAction action;
  /// <summary>
  /// When false, a completed Close deactivates interaction_trigger's object so the window cannot be
  /// reopened by tapping.
  /// </summary>
  public bool allow_replay;

  /// <summary>
  /// Working copy of the children to leave inactive on Show: rebuilt from dont_enable_list on each
  /// Show, updated by HideChildren on Close, then written back to dont_enable_list.
  /// </summary>
  private List<GameObject> dont_enable = new List<GameObject>();
  public GameObject[] dont_enable_list = new GameObject[]{};

  /// <summary>
  /// Copied to the ExitZoom component's clickable flag on each Show.
  /// </summary>
  public bool allow_close = true;
  public bool has_frame = true;
  public bool auto_close = true;
  public bool has_finish_anim = true;
  public bool enable_zoom = true;
  /// <summary>
  /// Only affects a camera created by CreateCamera: orthographicSize becomes zoom_camera_size
  /// instead of 70.
  /// </summary>
  public bool zoom_camera_custom_size = false;
  public int zoom_camera_size = 99;
  public Vector3 zoom_camera_pos = new Vector3(0, 0, -600);
  
  /// <summary>
  /// help_idx picks the chain ShowHelp plays; a negative index or an empty list hides the help
  /// button.
  /// </summary>
  public List<MessageChain> help_msgs;
  public bool auto_help = true;
  public int help_idx = 0;
  /// <summary>
  /// Points at the window between its Show and Close, and is null after Close.
  /// </summary>
  public static ZoomWindow zoom_window = null;
  
  [HideInInspector]
  public TapInteraction interaction_trigger;
  
  /// <summary>
  /// An override returning true marks the window completed without consulting condition.
  /// </summary>
  protected virtual bool CustomCompletion() {
    return false;
  }

  protected virtual void CustomUpdate() {
    
  }
  
  protected virtual void CustomClose() {
   
  }
  
  protected virtual void CustomStart() {
   
  }
  
  protected virtual void CustomShow() {
   
  }
  
  /// <summary>
  /// In the editor outside play mode the window is only placed at local z -100; CustomStart runs in
  /// play mode only.
  /// </summary>
  private void Start() {
    if (Application.isEditor && !Application.isPlaying) {
      transform.localPosition = new Vector3(0, 0, -100);
      return;
    }
    CustomStart();
  }

  public bool IsInDontEnableList(GameObject obj) {
    if (dont_enable.Contains(obj)) {
      return true;
    }
    
    return false;
  }

  bool completed = false;
  bool closing = false;
  /// <summary>
  /// True when the window already had a Camera child at Show; DestroyCamera then leaves that camera
  /// in place.
  /// </summary>
  bool has_camera = false;
  /// <summary>
  /// Largest scaled width and height among child sprites, set by CalcMaxBounds and used for both
  /// the frame and the camera viewport.
  /// </summary>
  float max_width, max_height;
  float ratio;

  /// <summary>
  /// Shared by every window, so the finish animation resource is loaded once at most.
  /// </summary>
  static Object puzzle_res;

  /// <summary>
  /// Places a "Frame" instance one unit below the smallest local z of any descendant, then lays its
  /// pieces around a max_width by max_height rectangle centred on the window origin, with per-piece
  /// offsets read from FrameBounds. Nothing is built if the resource is missing or either bound is
  /// zero.
  /// </summary>
  private void CreateFrame() {
    // Starting at 0 means that if every child has z of at least 0, the frame lands at z -1.
    float z = 0;

    // Get an approximation of back position of popup
    Transform[] children = GetComponentsInChildren<Transform>(true);
    foreach (Transform child in children){
      if (child.localPosition.z < z) {
        z = child.localPosition.z;
      }
    }
  
    Object o = IOUtils.LoadResource("Frame");
    if (o == null) {
      return;
    }
    
    if (max_width > 0 && max_height > 0) {
      GameObject frame_obj;

      frame_obj = (GameObject) Instantiate(o);
      frame_obj.name = "Frame";
      frame_obj.transform.parent = gameObject.transform;
      frame_obj.transform.localPosition = new Vector3(0, 0, z - 1);
      FrameBounds fb = frame_obj.GetComponent<FrameBounds>();

      //
      // Bottom uses non-uniform scaling to stretch
      //
      PackedSprite bottom = frame_obj.transform.FindChild("Bottom").GetComponent<PackedSprite>();
      // Horizontal pieces sit at the vertical edges of the rectangle; the bottom piece stretches
      // only along x.
      bottom.transform.localPosition = new Vector3(fb.offset_center_left, -max_height / 2f + fb.offset_bottom, bottom.transform.localPosition.z);
      
      // Example: max_width 200, scale_width 1 and a bottom sprite width of 50 give an x scale of
      // 4.
      float scale = max_width * fb.scale_width / bottom.width;
      print(max_width+" "+bottom.width+" "+scale);
      bottom.transform.localScale = new Vector3(scale, bottom.transform.localScale.y, bottom.transform.localScale.z);

      // Works since both edges have the same size      
      PackedSprite bottomleft = frame_obj.transform.FindChild("BottomLeft").GetComponent<PackedSprite>();
      bottomleft.transform.localPosition = new Vector3(-max_width / 2f + fb.offset_left_edges, -max_height / 2f + fb.offset_bottom_edges, bottomleft.transform.localPosition.z);  

      PackedSprite bottomright = frame_obj.transform.FindChild("BottomRight").GetComponent<PackedSprite>();
      bottomright.transform.localPosition = new Vector3(max_width / 2f + fb.offset_right_edges, -max_height / 2f + fb.offset_bottom_edges, bottomright.transform.localPosition.z);  


      //
      // Uses non-uniform scaling to stretch
      //
      PackedSprite left = frame_obj.transform.FindChild("Left").GetComponent<PackedSprite>();
      left.transform.localPosition = new Vector3(-max_width / 2f + fb.offset_left, fb.offset_center_top, left.transform.localPosition.z);  
      // Same stretching along y for the side pieces, driven by max_height and scale_height.
      scale = max_height * fb.scale_height / left.height;
      left.transform.localScale = new Vector3(left.transform.localScale.x, scale, left.transform.localScale.z);

      PackedSprite right = frame_obj.transform.FindChild("Right").GetComponent<PackedSprite>();
      right.transform.localPosition = new Vector3(max_width / 2f + fb.offset_right, fb.offset_center_top, right.transform.localPosition.z);  
      scale = max_height * fb.scale_height / right.height;
      right.transform.localScale = new Vector3(right.transform.localScale.x, scale, right.transform.localScale.z);

      //
      // Top uses non uniform scaling to stretch
      //
      PackedSprite top = frame_obj.transform.FindChild("Top").GetComponent<PackedSprite>();
      top.transform.localPosition = new Vector3(fb.offset_center_left, max_height / 2f + fb.offset_top, top.transform.localPosition.z);  
      scale = max_width * fb.scale_width / top.width;
      top.transform.localScale = new Vector3(scale, top.transform.localScale.y, top.transform.localScale.z);

      // Works since both edges have the same size, and left side is used
      PackedSprite topleft = frame_obj.transform.FindChild("TopLeft").GetComponent<PackedSprite>();
      topleft.transform.localPosition = new Vector3(-max_width / 2f + fb.offset_left_edges, max_height / 2f + fb.offset_top_edges, topleft.transform.localPosition.z);  

      PackedSprite topright = frame_obj.transform.FindChild("TopRight").GetComponent<PackedSprite>();
      topright.transform.localPosition = new Vector3(max_width / 2f + fb.offset_right_edges, max_height / 2f + fb.offset_top_edges, topright.transform.localPosition.z);  

      // Works since left pin is used      
      PackedSprite close_button = frame_obj.transform.FindChild("CloseButton").GetComponent<PackedSprite>();
      // Close button sits past the left edge by buttons_offset_x and below the top by
      // buttons_offset_y; the help button mirrors it on the right.
      close_button.transform.localPosition = new Vector3(-max_width / 2f - fb.buttons_offset_x, max_height / 2f - fb.buttons_offset_y, close_button.transform.localPosition.z);  

      PackedSprite help_button = frame_obj.transform.FindChild("HelpButton").GetComponent<PackedSprite>();
      help_button.transform.localPosition = new Vector3(max_width / 2f + fb.buttons_offset_x, max_height / 2f - fb.buttons_offset_y, help_button.transform.localPosition.z);  
    }
  }

  /// <summary>
  /// Depth-first: descendants are activated before their parent, and a skipped child's own
  /// descendants are still activated.
  /// </summary>
  private void DisplayChildren(Transform root) {
    for (int i = 0; i < root.GetChildCount(); i++) {
      GameObject child = root.GetChild(i).gameObject;
      
      DisplayChildren(child.transform);
      if (IsInDontEnableList(child)) {
        continue;
      }
      
      child.active = true;
    }
  }

  /// <summary>
  /// Only a camera created by CreateCamera is removed; it is found by its "ZoomCamera" name.
  /// </summary>
  private void DestroyCamera() {
    if (has_camera) {
      return;
    }
    
    Transform trans = transform.FindChild("ZoomCamera");
    if (trans != null) {
      Destroy(trans.gameObject);
    }
  }

  /// <summary>
  /// A camera already under the window short-circuits everything: no layer change and no viewport.
  /// A missing "Zoom" layer or "ZoomCamera" resource also leaves no camera configured.
  /// </summary>
  private void CreateCamera() {
    Camera cam = transform.GetComponentInChildren<Camera>();
    if (cam != null) {
      has_camera = true;
      return;
    }
    has_camera = false;
    
    int zoom_layer = LayerMask.NameToLayer("Zoom");
    if (zoom_layer < 0) {
      return;
    }

    Object zoom = Resources.Load("ZoomCamera");
    if (zoom == null) {
      return;
    }
    
    GameObject zoom_obj = (GameObject) Instantiate(zoom);
    zoom_obj.name = "ZoomCamera";
    zoom_obj.transform.parent = transform;
    zoom_obj.transform.localPosition = zoom_camera_pos;
    
    Camera zoom_cam = zoom_obj.GetComponent<Camera>();
    if (zoom_cam == null) {
      return;
    }
    
    if (!enable_zoom) {
      PinchZoom pz = zoom_cam.GetComponent<PinchZoom>();
      if (pz != null) {
        pz.enabled = false;
      }
    }
    
    int def_layer = LayerMask.NameToLayer("Default");
    // Runs over the whole window, so the frame built just before is included; Show later moves the
    // frame to ZoomTop.
    GameObjectsUtils.DeepChangeLayer(gameObject, def_layer, zoom_layer);
    
    float rectX, rectY;  
    float rectWidth = max_width / Area.max_width;
    // Viewport height is the popup height as a fraction of Area.max_height.
    float rectHeight = max_height / Area.max_height;

    // With a frame the viewport is shifted up by 7.5% of the screen height; without one it covers
    // the full height.
    float rectDY = 0.075f;
    
    if (!has_frame) {
      rectHeight = 1.0f;
      rectDY = 0.0f;
    }
      
    rectX = (1.0f - rectWidth) / 2.0f;
    // Example: rectHeight 0.5 with a frame gives rectY 0.25 + 0.075 = 0.325.
    rectY = (1.0f - rectHeight) / 2.0f + rectDY;
    if (zoom_camera_custom_size) {
      zoom_cam.orthographicSize = zoom_camera_size;
    }
    // The ratio is refreshed on every Show, with a custom size or without.
    ratio = zoom_cam.aspect;
    
    // The viewport width and x come from the camera aspect and stay centred. At exactly 1.6, width
    // is 0.68 at x 0.16. At 1.3333, d is about 2.667, so x is 0.0933 and width 0.8133. At 1.7778,
    // d is about 1.778, so x is 0.1956 and width 0.6089.
    if (ratio == 1.6f){
      rectWidth = 0.68f;
      rectX = 0.16f;
    }
    else if(ratio < 1.6f){
      float d = (1.6f - ratio) * 10;
      rectX = 0.16f - 0.025f * d;
      rectWidth = 0.68f  + 0.05f * d;
    }
    else{
      float d = (ratio - 1.6f) * 10;
      rectX = 0.16f  + 0.02f * d;
      rectWidth = 0.68f - 0.04f * d;
    }
    
    // The default size applies only when no custom size was set above.
    if (!zoom_camera_custom_size) {
      zoom_cam.orthographicSize = 70;
    }
    
    // Format: Horizontal, Vertical, Width, Height
    zoom_cam.rect = new Rect(rectX, rectY, rectWidth, rectHeight);
    // The aspect is forced after the rect is assigned, whatever the viewport's shape.
    zoom_cam.aspect = 1.5533333f;
  }

  /// <summary>
  /// Includes inactive sprites and uses each sprite's own local scale only; with no sprites both
  /// bounds stay 0 and no frame is built.
  /// </summary>
  private void CalcMaxBounds() {
    max_width = 0;
    max_height = 0;

    PackedSprite[] sprites = GetComponentsInChildren<PackedSprite>(true);
    foreach (PackedSprite sprite in sprites){
      float w = sprite.width * sprite.transform.localScale.x;
      if (w > max_width){
        max_width = w;
      }
      
      float h = sprite.height * sprite.transform.localScale.y;
      if (h > max_height){
        max_height = h;
      }
    }
  }

  /// <summary>
  /// Order matters. Children are enabled and bounds measured before the frame exists, so frame
  /// pieces are not counted. The frame is built before CreateCamera so its layer pass reaches it,
  /// and ExitZoom and ZoomHelp are looked up after the frame or exit button exists.
  /// </summary>
  public void Show() {
    // Ignores the HUD's colliders, pushes one disable level and stores the stack; Close pops it.
    CollidersUtils.UnignoreItems();
    CollidersUtils.AddIgnoreTree(HudManager.GetHud().gameObject);
    CollidersUtils.StackCollidersDisable();
    CollidersUtils.StoreStack();
    
    Debug.LogWarning("Showing zoom window "+name);
    HudManager.EnableMenuButton(false);
    HudManager.EnableHintButton(false);
    HudManager.hud.WindowMode(true);
    
    HintsManager.HideHint();
    
    // Remove pinch for here
    PinchZoom pz = Camera.main.GetComponent<PinchZoom>();
    if (pz != null) {
      pz.enabled = false;
      pz.ResetPinch();
    }
    
    gameObject.active = true;
    dont_enable = new List<GameObject>(dont_enable_list);
    
    DisplayChildren(transform);
    
    foreach(PackedSprite sprite in play_anims) {
      if (sprite.animations.Length > 0) {
        sprite.DoAnim(0);
      }
    }
    
    CalcMaxBounds();
    if (has_frame) {
      CreateFrame();
    }
    
    CreateCamera();
    
    // Frame or exit button go to the ZoomTop layer after CreateCamera's layer change.
    if (has_frame) {
      Transform frame = transform.FindChild("Frame");
      if (frame != null) {
        int zoom_top_layer = LayerMask.NameToLayer("ZoomTop");
        GameObjectsUtils.DeepSetLayer(frame.gameObject, zoom_top_layer);
      }
    }
    else {
      Object o = Resources.Load("ExitZoom");
      
      if (o != null) {
        GameObject close_go = (GameObject) Instantiate(o);
        close_go.transform.parent = transform;
        close_go.name = "ExitZoom";
        
        int zoom_top_layer = LayerMask.NameToLayer("ZoomTop");
        GameObjectsUtils.DeepSetLayer(close_go, zoom_top_layer);
      }
    }
    
    ExitZoom close_button = GetComponentInChildren<ExitZoom>();
    if (close_button != null) {
      close_button.parent = this;
      close_button.clickable = allow_close;
    }
    
    ZoomHelp zoom_help = GetComponentInChildren<ZoomHelp>();
    if (zoom_help != null) {
      zoom_help.parent = this;
      // The help button stays hidden when there is no chain to play.
      if (help_idx < 0 || help_msgs.Count == 0) {
        zoom_help.renderer.enabled = false;
      } else {
        zoom_help.renderer.enabled = true;
        if (auto_help) {
          ShowHelp();
        }  
      }
    }
    
    closing = false;
    // Completion is checked anew on each Show, so a window reopened for a replay is played again.
    completed = false;
    
    zoom_window = this;
    CustomShow();
  }
  
  /// <summary>
  /// Stops any previous help handler, then plays help_msgs[help_idx] through a new
  /// MessageChainHandler on a fresh root object.
  /// </summary>
  public void ShowHelp() {
    if (help_msg != null) {
      help_msg.Stop();
    }
    
    GameObject help = new GameObject("MsgChainHandler");
    help_msg = help.AddComponent<MessageChainHandler>();
    help_msg.message_chains.Add(help_msgs[help_idx]);
    help_msg.Process();
  }
  
  MessageChainHandler help_msg = null;
  

  private void ShouldEnable(GameObject child) {
    dont_enable.Remove(child);
  }

  private void ShouldDisable(GameObject child) {
    dont_enable.Add(child);
  }

  /// <summary>
  /// Records each child's state before deactivating it. An active child in the list is removed so
  /// the next Show enables it; an inactive child not yet listed is added so the next Show skips it.
  /// Then it recurses.
  /// </summary>
  private void HideChildren(Transform root) {
    for (int i = 0; i < root.GetChildCount(); i++) {
      GameObject child = root.GetChild(i).gameObject;
      
      if (child.activeSelf) {
        if (IsInDontEnableList(child)) {
          ShouldEnable(child);
        }
      } else {
        if (!IsInDontEnableList(child)) {
          ShouldDisable(child);
        }
      }
      
      child.active = false;
      
      HideChildren(child.transform);
      
    }
  }
  
  /// <summary>
  /// Completion is checked before hiding, so a manual close with the condition met still runs the
  /// action.
  /// </summary>
  public void Close() {
    print("Closing zoom window "+name);
    
    // DisplayAndDisable objects are destroyed rather than hidden, so they are not recorded by
    // HideChildren.
    DisplayAndDisable[] dad_items = GetComponentsInChildren<DisplayAndDisable>();
    foreach (DisplayAndDisable dad_item in dad_items) {
      Destroy(dad_item.gameObject);
    }
    
    CustomClose();

    if (Completed()) {
      completed = true;
    }
    
    DestroyCamera();

    if (has_frame) {    
      Transform frame = transform.FindChild("Frame");
      if (frame != null) {
        GameObjectsUtils.DeepDestroy(frame.gameObject);
      }
    }
    else {    
      Transform ex = transform.FindChild("ExitZoom");
      if (ex != null) {
        GameObjectsUtils.DeepDestroy(ex.gameObject);
      }
    }
    
    HideChildren(transform);
    // Persists the recorded state for the next Show.
    dont_enable_list = dont_enable.ToArray();
    gameObject.active = false;
    
    PinchZoom pz = Camera.main.GetComponent<PinchZoom>();
    if (pz != null) {
      pz.enabled = true;
    }
    
    HudManager.hud.WindowMode(false);
    HudManager.EnableMenuButton(true);
    HudManager.EnableHintButton(true);
    
    CollidersUtils.StackCollidersEnable();
    // Show made one StackCollidersDisable call, and Update's auto-close path (closing set) makes a
    // second one, so only that path needs a second enable.
    if (closing) {
      CollidersUtils.StackCollidersEnable();
    }
    
    CollidersUtils.StoreStack();
    
    if (completed) {
      // The tap trigger is switched off after a solved puzzle unless replay is allowed;
      // action.Action runs on every Close that completes the window.
      if (interaction_trigger != null && !allow_replay) {
        interaction_trigger.gameObject.active = false;
      }
      action.Action();
    }
    
    zoom_window = null;
  }

  /// <summary>
  /// Completion sticks once reached until the next Show resets it, so later checks skip both the
  /// custom and the condition tests.
  /// </summary>
  private bool Completed() {
    if (completed) {
      return true;
    }
    
    if (CustomCompletion()) {
      completed = true;
      return true;
    }
    
    // Reached only when CustomCompletion is false; condition must then be assigned.
    if (!condition.Triggered()) {
      return false;
    }
    
    completed = true;
    
    return true;
  }

  /// <summary>
  /// Once closing is set, no update work runs until the next Show clears it.
  /// </summary>
  private void Update() {
    if (Application.isEditor && !Application.isPlaying) {
      return;
    }
    
    if (!closing) {
      CustomUpdate();

      if (auto_close && Completed()) {
        closing = true;
        
        ExitZoom exit_button = GetComponentInChildren<ExitZoom>(); 
        if (exit_button != null) {
          exit_button.clickable = false;
        }
        
        Button[] buttons = GetComponentsInChildren<Button>();
        foreach (Button button in buttons) {
          button.clickable = false;
        }
        
        // Pushes a second disable level that Close pops when closing is set, leaving the HUD's
        // "present" object usable.
        CollidersUtils.UnignoreItems();
        CollidersUtils.AddIgnoreTree(HudManager.present);
        CollidersUtils.StackCollidersDisable();

        if (has_finish_anim) {
          if (puzzle_res == null) {
            puzzle_res = IOUtils.LoadResource("PuzzleCompleted");
          }
          
          if (puzzle_res != null) {
            GameObject anim = (GameObject) Instantiate(puzzle_res);
            anim.transform.parent = transform;
          }
        }
        
        // The delay gives the finish animation time to play before Close tears the window down.
        Invoke("Close", 2.5f);
      }
    }
  }
}
