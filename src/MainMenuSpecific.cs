using UnityEngine;

/// <summary>
/// Main menu specific.
/// </summary>
public class MainMenuSpecific : MainMenu {

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	protected override void Init() {
		// create top menu tabs and tables
		UnityEngine.Object obj = IOUtils.LoadResource("Menu");
		// If the "Menu" resource fails to load, no tabs are made and no error is raised.
		if(obj != null) {
			Instantiate(obj);
		}
	}
}
