using UnityEngine;

/// <summary>
/// Frame of the main menu: links the menu controller and the panels that the menu buttons open or
/// close.
/// </summary>
public class MainMenuFrame : GUIFrame {
	public MainMenu Menu;
	
	public Transform UIClose;
	public Transform UIRate;
	public Transform DialogDailyChallenge;
	
	/// <summary>
	/// Shows the menu, or hides it behind a dialog.
	/// </summary>
	public void setMenu(bool val) {
		this.Menu.Animator.Play(val ? "show" : "hide");
	}
}
