using UnityEngine;

/// <summary>
/// The yes/no dialog, built once from the "DialogBox" resource and kept across scene loads.
/// Show writes the question and switches the other colliders off; a click on the yes or no
/// button sends the method given to Show to its target, then the dialog hides.
/// </summary>
public class DialogBox : MonoBehaviour
{
	static DialogBox dialog_box = null;

	public TextMesh text_mesh;

	MonoBehaviour yes_target, no_target;
	string yes_method, no_method;

	public static void Init()
	{
		if (dialog_box == null) {
			Object obj = IOUtils.LoadResource("DialogBox");
			if (obj != null) {
				GameObject prefab = (GameObject)GameObject.Instantiate(obj);
				GameObject.DontDestroyOnLoad(prefab);
				prefab.SetActiveRecursively(false);
				dialog_box = prefab.GetComponent<DialogBox>();
			}
		}
	}

	public static MonoBehaviour GetDialogBox()
	{
		return dialog_box;
	}

	public static void Show(string text, MonoBehaviour yes_target, string yes_method, MonoBehaviour no_target, string no_method)
	{
		if (dialog_box == null) {
			return;
		}
		// A second Show only replaces the question and the answers.
		if (!dialog_box.gameObject.active) {
			CollidersUtils.UnignoreItems();
			CollidersUtils.StackCollidersDisable();
			dialog_box.gameObject.SetActiveRecursively(true);
		}
		if (dialog_box.text_mesh != null) {
			dialog_box.text_mesh.text = text;
		}
		dialog_box.yes_target = yes_target;
		dialog_box.yes_method = yes_method;
		dialog_box.no_target = no_target;
		dialog_box.no_method = no_method;
	}

	public static void Hide()
	{
		if (dialog_box == null || !dialog_box.gameObject.active) {
			return;
		}
		dialog_box.gameObject.SetActiveRecursively(false);
		CollidersUtils.StackCollidersEnable();
	}

	void CloseDialog()
	{
		Hide();
	}

	/// <summary>
	/// The answer is sent while the dialog is still up, so the dialog's own CloseDialog reaches it.
	/// </summary>
	public void Answer(bool yes)
	{
		MonoBehaviour target = yes ? yes_target : no_target;
		string method = yes ? yes_method : no_method;
		if (target != null && !string.IsNullOrEmpty(method)) {
			target.SendMessage(method);
		}
		Hide();
	}
}

/// <summary>
/// The yes or no button of the dialog.
/// </summary>
public class DialogButton : Button
{
	public bool yes = false;

	protected override void Action()
	{
		DialogBox dialog = (DialogBox)DialogBox.GetDialogBox();
		if (dialog != null) {
			dialog.Answer(yes);
		}
	}
}
