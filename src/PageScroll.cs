using UnityEngine;

/// <summary>
/// Added by HiddenObject to the Hud_ho root in page mode. A swipe over the list's collider asks
/// for the next or the previous page; HiddenObject moves the list camera and resets the request.
/// </summary>
public class PageScroll : MonoBehaviour
{
	public enum ScrollDirection
	{
		ScrollNone,
		ScrollLeft,
		ScrollRight
	}

	// Pixels the finger must travel for a swipe.
	const float MIN_SWIPE = 20f;

	public ScrollDirection m_scroll_type = ScrollDirection.ScrollNone;

	bool touching = false;
	Vector2 start_pos;

	void InputTouch()
	{
		touching = true;
		start_pos = InputManager.position;
	}

	void InputEnd()
	{
		EndSwipe();
	}

	// A swipe that leaves the collider ends there, since no InputEnd follows.
	void InputOut()
	{
		EndSwipe();
	}

	void EndSwipe()
	{
		if (!touching)
			return;
		touching = false;
		float dx = InputManager.position.x - start_pos.x;
		// Swiping left brings the page on the right, as the list follows the finger.
		if (dx <= -MIN_SWIPE)
			m_scroll_type = ScrollDirection.ScrollRight;
		else if (dx >= MIN_SWIPE)
			m_scroll_type = ScrollDirection.ScrollLeft;
	}
}
