/*
 * Back button on the main menu. It finds the MainMenu on the MainMenuFrame two parents up. A press
 * shrinks it to 90% only when no dialog is open and the menu is not animating. A completed click
 * waits 0.1 s, calls the menu's buttonCommand and restores the saved scale.
 */
using UnityEngine;
using System.Collections;

public class BackMenuBehaviour : MonoBehaviour
{
	private MainMenu _mainmenu;
	private Vector3 _originalscale;
	
	#region START :
	private void Awake() {
		this._mainmenu = (transform.parent.parent.GetComponent<MainMenuFrame>().Menu);
		this._originalscale = this.transform.localScale;
	}
	
	private void OnEnable() {
		// This restores the scale stored in Awake, so a button disabled in the middle of a press
		// comes back full size. A stored zero scale is left unapplied.
		if(this._originalscale != Vector3.zero)
			this.transform.localScale = this._originalscale;
	}
	#endregion

	#region OnGUI :
	private void OnMouseUpAsButton() {
		StartCoroutine("click");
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
	 
	#region ON CLICK :
	private IEnumerator click() {
		yield return new WaitForSeconds(0.1f);
		this._mainmenu.buttonCommand();
		this.transform.localScale = this._originalscale;
	}
	#endregion
}
