/*
 * Turns mouse or touch input into messages sent to the collider under the pointer.
 * InputHandler.Init creates one InputManager object that survives scene loads; each frame it ages
 * the double-tap window and, unless ignore_inputs is set, runs the mouse or touch path. Both paths
 * send InputTouch on press, DoubleTouch on a second press on the same collider within 0.6 s,
 * InputOver while held, InputOut when the held-over collider changes, and InputClick plus InputEnd
 * on release. Static members expose the followed pointer and detect pinch or wheel zoom.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour {

	static InputManager touch_manager = null;
	
	public static void Init()
	{
		if (touch_manager==null)
		{
			GameObject t = new GameObject("InputManager");
			
			touch_manager = (InputManager)t.AddComponent(typeof(InputManager));
			GameObject.DontDestroyOnLoad(touch_manager);
		}
	}
	
}
public class InputManager : MonoBehaviour {
	const float DOUBLE_TAP_TIMER = 0.6f;
	Collider clickableCollider;
    bool mouseLeftButtonDown;
    /// <summary>
    /// Collider under the held pointer this frame and the one from the previous frame; comparing
    /// them drives InputOut.
    /// </summary>
    Collider savedCollider_Over, old_savedCollider_Over;
	
	private static bool mouse_input = false;
	
	/// <summary>
	/// Touch path state: the finger being followed, its index in Input.touches this frame, its
	/// current and previous screen positions, and the number of active inputs.
	/// </summary>
	static int finger_idx = 0;
	static int touch_idx = 0;
	static Vector2 pos_idx = Vector2.zero;
	static Vector2 o_pos_idx = Vector2.zero;
	static int input_count = 0;
	
	public static bool ignore_inputs = false;
	
	void Update()
	{
		if (double_collider!=null) {
			double_tap_timer-= Time.deltaTime;
			
			if (double_tap_timer<=0)
			{
				double_collider = null;
			}	
		}
		
		if (ignore_inputs)
        {
            return;
        }

		ProcessInputs();
	}
	
	public static int inputCount
	{
		get
		{
			return input_count;	
		}
	}
	
	public static int inputId
	{
		get
		{
			return touch_idx;
		}
	}
	
	public static Vector2 position
	{
		get
		{
			return pos_idx;
		}
	}
	
	
	public static Vector2 old_position
	{
		get
		{
			return o_pos_idx;
		}
	}
	
	void Awake()
	{
	}
	
	void ProcessInputs()
	{
		if (mouse_input) ProcessMouseInputs(); else ProcessRealInputs();
	}
	
	/// <summary>
	/// Pinch test comparing the distance between the first two touches now and one frame earlier
	/// (position minus deltaPosition). Example: touches 100 px apart that were 85 px apart give 15,
	/// above the 10 px threshold, so zooming in. With a mouse, a positive scroll wheel counts
	/// instead.
	/// </summary>
	public static bool ZoomingIn()
	{
		if (mouse_input) 
		{
			return Input.GetAxis("Mouse ScrollWheel")>0.0f;
		}
		else
		{
			if (Input.touchCount>=2)
			{
		        if (Input.GetTouch(0).phase ==TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved)
		        {
		            Vector2 new_dif = Input.GetTouch(0).position-Input.GetTouch(1).position;
		            Vector2 old_dif = Input.GetTouch(0).position-Input.GetTouch(0).deltaPosition-(
		                                Input.GetTouch(1).position-Input.GetTouch(1).deltaPosition);
			
		            float sz_inc = new_dif.magnitude - old_dif.magnitude;
					
					if (sz_inc>10)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Mirror of ZoomingIn: true when the two touches moved more than 10 px closer, or the wheel
	/// turned negative.
	/// </summary>
	public static bool ZoomingOut()
	{
		if (mouse_input) 
		{
			return Input.GetAxis("Mouse ScrollWheel")<0.0f;
		}
		else
		{
			if (Input.touchCount>=2)
			{
		        if (Input.GetTouch(0).phase ==TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved)
		        {
		            Vector2 new_dif = Input.GetTouch(0).position-Input.GetTouch(1).position;
		            Vector2 old_dif = Input.GetTouch(0).position-Input.GetTouch(0).deltaPosition-(
		                                Input.GetTouch(1).position-Input.GetTouch(1).deltaPosition);
			
		            float sz_inc = old_dif.magnitude - new_dif.magnitude;
					
					if (sz_inc>10)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	public static bool ZoomMove()
	{
		if (mouse_input)
		{
			return Input.GetMouseButton(0);
		}
		else
		{
			return (Input.touchCount==1 && Input.GetTouch(0).phase == TouchPhase.Moved);
		}
	}
	
	/// <summary>
	/// Reads the first two touches, so on the touch path it expects at least two; returns their
	/// midpoint with z 0.
	/// </summary>
	public static Vector3 ZoomPos()
	{
			if (mouse_input)
				{
					return (Input.mousePosition);
				}
				else
				{
					return new Vector3((Input.GetTouch(0).position.x+Input.GetTouch(1).position.x)/2, (Input.GetTouch(0).position.y+Input.GetTouch(1).position.y)/2, 0);
				}
	}
	
	void ProcessMouseInputs()
	{
		// Previous and current positions shift every frame, pressed or not; input_count is 1 only
		// on frames where the button is pressed, released or held.
		o_pos_idx = pos_idx;
		pos_idx = Input.mousePosition;
		
		input_count = 0;
 				if (Input.GetMouseButtonDown(0) && !mouseLeftButtonDown) 
                {
					mouseLeftButtonDown = true;
					Collider cl = BeginTouch(Input.mousePosition);
					if (cl!=null)
					{
						clickableCollider = cl;
						cl.SendMessage("InputTouch", SendMessageOptions.DontRequireReceiver);
						
						// A second press on the same collider inside the window sends DoubleTouch
						// and clears the window, so a third press starts a new pair.
						if (double_collider!=null && double_collider==cl)
						{
							cl.SendMessage("DoubleTouch", SendMessageOptions.DontRequireReceiver);
							double_collider = null;
						}
						else
						{
							double_collider = cl;
							double_tap_timer = DOUBLE_TAP_TIMER;
						}
					}
					input_count = 1;
                }
                else if (Input.GetMouseButtonUp(0) && mouseLeftButtonDown) 
                {
					mouseLeftButtonDown = false;
					if (clickableCollider!=null) 
					{
						// A click counts only if the pointer is released inside the pressed
						// collider's screen rectangle; clearing old_savedCollider_Over then keeps
						// the hover check below from sending InputOut after the click.
						if (CheckTouch(Input.mousePosition, clickableCollider))
						{
							clickableCollider.SendMessage("InputClick", SendMessageOptions.DontRequireReceiver);
                            old_savedCollider_Over = null;
						}
						clickableCollider.SendMessage("InputEnd", SendMessageOptions.DontRequireReceiver);
					}
					
					PhysicsUtils.ResetParams();
					clickableCollider = null;
					input_count = 1;
                }
                else if (mouseLeftButtonDown) 
                {
					savedCollider_Over = BeginTouch(Input.mousePosition);
					if (savedCollider_Over!=null)
					{
						savedCollider_Over.SendMessage("InputOver", SendMessageOptions.DontRequireReceiver);
					}
					input_count = 1;
                }
		
        // When the collider under the held pointer differs from last frame's (another collider or
        // none), InputOut goes to the old one and the pending press is dropped, so a later release
        // sends no InputClick or InputEnd.
        if (old_savedCollider_Over != null && old_savedCollider_Over != savedCollider_Over)
        {
            old_savedCollider_Over.SendMessage("InputOut", SendMessageOptions.DontRequireReceiver);
			clickableCollider = null;
        }
        old_savedCollider_Over = savedCollider_Over;
        savedCollider_Over = null;
	}
	
	/// <summary>
	/// Projects the collider's world bounds corners through the camera that renders its layer into
	/// a screen box, then tests pos in x and y only, since pos.z is set to the box's centre depth.
	/// Returns false for a disabled collider or when no camera is found.
	/// </summary>
	public static bool CheckTouch(Vector3 pos, Collider collider)
	{
		if (!collider.enabled)
			return false;
		
		Bounds bounds = collider.bounds;
		
		Vector3 local_min = bounds.center-bounds.extents;
		Vector3 local_max = bounds.center+bounds.extents;
		
		Camera camera = GameObjectsUtils.FindCamera(collider.gameObject.layer);

		
		if (camera == null)
		{
			Debug.LogWarning("no camera found for "+collider.name);
			return false;
		}
		
		Vector3 w_min = camera.WorldToScreenPoint( local_min );
		Vector3 w_max = camera.WorldToScreenPoint( local_max );
		Bounds screen_bounds = CollidersUtils.CreateBounds(w_min,w_max);
		
		
		pos.z = screen_bounds.center.z;
		
		return screen_bounds.Contains(pos);
	}

	/// <summary>
	/// Casts a ray from pos through every camera and keeps, among enabled colliders on layers that
	/// camera renders, the hit with the smallest world z; hits at z 1000 or more are never chosen
	/// and ties keep the first found. Returns null when nothing qualifies.
	/// </summary>
	Collider BeginTouch(Vector3 pos)
	{
        
            float distance = 1000;
			Collider target_collider = null;
			
			Camera[] cameras = (Camera[]) FindObjectsOfType(typeof(Camera));
			foreach (Camera c in cameras)
			{
				Ray ray = c.ScreenPointToRay(pos);	
					
				RaycastHit[] hits = Physics.RaycastAll(ray);
				
				foreach (RaycastHit hit in hits)
                {
					if (!hit.collider.enabled)
						continue;
					
					if (((1<<hit.collider.gameObject.layer)&c.cullingMask)==0)
						continue;
					
					
                    if (hit.point.z < distance)
                    {
                        distance = hit.point.z;
                        target_collider = hit.collider;
                    }
                }
			}
		
			return target_collider;
	}
	
	
	Collider double_collider;
	float double_tap_timer;
	
	/// <summary>
	/// The followed finger is looked up by fingerId; if it lifted, the first touch becomes the
	/// followed one. Example: finger 3 ends and only finger 5 remains at index 0, so finger_idx
	/// becomes 5 and touch_idx 0.
	/// </summary>
	void ProcessRealInputs()
	{
		bool found = false;
		input_count = Input.touchCount;
		
		for (int i = 0 ; i < Input.touchCount; i++)
		{
			Touch myTouch = Input.GetTouch(i);
			
			int myFingerId = myTouch.fingerId;

			if (myFingerId == finger_idx)
			{
				found = true;
				touch_idx = i;
				break;
			}
		}
		
		if (!found && Input.touchCount>0)
		{
			finger_idx = Input.touches[0].fingerId;
			touch_idx = 0;
		}
		
		
		if (Input.touchCount>0)
		{
			o_pos_idx = pos_idx;
			
			Touch myTouch = Input.touches[touch_idx];
			
			pos_idx = myTouch.position;
			
            // Handle finger movements based on TouchPhase
            switch (myTouch.phase)
            {
                // Record initial touch position.
                case TouchPhase.Began:
					o_pos_idx = pos_idx;

					
					Collider cl = BeginTouch(myTouch.position);
					if (cl!=null)
					{
						clickableCollider = cl;
						cl.SendMessage("InputTouch", SendMessageOptions.DontRequireReceiver);
					}
					
					// Unlike the mouse path, a press on empty space clears the window, since
					// double_collider takes the null result.
					if (double_collider!=null && double_collider==cl)
					{
						cl.SendMessage("DoubleTouch", SendMessageOptions.DontRequireReceiver);
						double_collider = null;
					}
					else
					{
						double_collider = cl;
						double_tap_timer = DOUBLE_TAP_TIMER;
					}
					
                    break;
				case TouchPhase.Ended:
					if (clickableCollider!=null) 
					{
						if (CheckTouch(myTouch.position, clickableCollider))
						{
							clickableCollider.SendMessage("InputClick", SendMessageOptions.DontRequireReceiver);
                            old_savedCollider_Over = null;
						}
						clickableCollider.SendMessage("InputEnd", SendMessageOptions.DontRequireReceiver);
					}
					
					PhysicsUtils.ResetParams();
					clickableCollider = null;
					break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
					savedCollider_Over = BeginTouch(myTouch.position);
					if (savedCollider_Over!=null)
					{
						savedCollider_Over.SendMessage("InputOver", SendMessageOptions.DontRequireReceiver);
					}
                    break;
			}
		}
		
        if (old_savedCollider_Over != null && old_savedCollider_Over != savedCollider_Over)
        {
            old_savedCollider_Over.SendMessage("InputOut", SendMessageOptions.DontRequireReceiver);
			clickableCollider = null;
        }
        old_savedCollider_Over = savedCollider_Over;
        savedCollider_Over = null;
	}
}
