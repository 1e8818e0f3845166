/*
 * Close button of the main menu. A click plays the click sound and sets DialogFlag, which the
 * other menu buttons check before reacting. It then hides the close and rate buttons and plays
 * "exit" on animator layer 4. Its press feedback ignores dialog and animation state.
 */
using UnityEngine;

public class CloseMenuBehaviour : MonoBehaviour
{
	private MainMenu _mainmenu;
	
	/// <summary>
	/// Zero is the value OnEnable treats as "no scale stored yet".
	/// </summary>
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
		this._mainmenu.UIFrame.GetComponent<SFXManagerMainMenu>().playClickSFX();
		this._mainmenu.DialogFlag = true;
		this._mainmenu.UIFrame.UIClose.gameObject.SetActive(false);
		this._mainmenu.UIFrame.UIRate.gameObject.SetActive(false);
		this._mainmenu.Animator.Play("exit",4);
		this.transform.localScale = this._originalscale;
	}
	
	private void OnMouseDown() {
		this.transform.localScale *= 0.9f;
	}
	
	private void OnMouseUp() {
		this.transform.localScale = this._originalscale;
	}
	#endregion
	 
}
