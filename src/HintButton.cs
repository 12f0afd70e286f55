using UnityEngine;

/// <summary>
/// Base of the HUD hint button. A tap asks HintsManager for a hint; the subclass plays its
/// feedback in the hooks. available is off from the tap until OnMakeAvailable turns it back on,
/// and nothing happens while interactable is off or the button is hidden.
/// </summary>
public class HintButton : MonoBehaviour
{
	[HideInInspector]
	public bool available = true;
	[HideInInspector]
	public bool interactable = true;

	// The button was tapped.
	protected virtual void OnHintButton()
	{
	}

	// A hint is on screen.
	protected virtual void OnShowHint()
	{
	}

	// Runs each frame while the button is not available.
	protected virtual void OnMakeAvailable()
	{
		available = true;
	}

	protected virtual void OnUpdate()
	{
	}

	void InputClick()
	{
		// HudManager.EnableHintButton hides the button by its renderer and leaves the collider on.
		if (!available || !interactable || (renderer != null && !renderer.enabled))
			return;
		available = false;
		OnHintButton();
		if (HintsManager.ShowHint())
			OnShowHint();
	}

	void Update()
	{
		if (!available)
			OnMakeAvailable();
		OnUpdate();
	}
}
