using UnityEngine;

/// <summary>
/// Base of the clickable buttons: a click on the collider runs Action, a held pointer over it
/// runs Over. Nothing runs while clickable is off.
/// </summary>
public class Button : MonoBehaviour
{
	public bool clickable = true;

	void Awake()
	{
		OnAwake();
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void Action()
	{
	}

	protected virtual void Over()
	{
	}

	void InputClick()
	{
		if (clickable) Action();
	}

	void InputOver()
	{
		if (clickable) Over();
	}
}
