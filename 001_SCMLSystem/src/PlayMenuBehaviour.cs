using UnityEngine;

/// <summary>
/// Play button of the main screen: starts a new run of the selected level through the transition
/// screen.
/// </summary>
public class PlayMenuBehaviour : MonoBehaviour
{
	private MainMenu _mainmenu;
	
	private Vector3 _originalscale = Vector3.zero;
	
	#region START :
	private void Awake() {
		this._mainmenu = (transform.parent.parent.GetComponent<MainMenuFrame>().Menu);
		this._originalscale = this.transform.localScale;
	}
	
	private void OnEnable() {
		if(this._originalscale != Vector3.zero)
			this.transform.localScale = this._originalscale;
	}
	#endregion

	#region OnGUI :
	private void OnMouseUpAsButton() {
		// Ignores taps while a dialog is open or the menu is animating.
		if(!this._mainmenu.DialogFlag && !this._mainmenu.IsAnimating) {
			this._mainmenu.UIFrame.GetComponent<SFXManagerMainMenu>().playClickSFX();
			// A new run: cleared, with the selected character's skills.
			StatePlayer.restart();
			XMLManager.writeData();
			Application.LoadLevel("level Transition");
		}
		this.transform.localScale = this._originalscale;
	}
	
	private void OnMouseDown() {
		if(!this._mainmenu.DialogFlag && !this._mainmenu.IsAnimating) {
			this.transform.localScale *= 0.9f;
		}
	}
	
	private void OnMouseUp() {
		this.transform.localScale = this._originalscale;
	}
	#endregion
}
