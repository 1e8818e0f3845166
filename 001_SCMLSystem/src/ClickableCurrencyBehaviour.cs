/*
 * Shows the player's coin and DNA counts and acts as a shortcut to the laboratory's DNA page. The
 * counts are written in Awake and again every frame, so they follow PlayerData. Press and release
 * change the scale only when no dialog is open and the menu is not animating. A full click plays
 * the menu click sound. After 0.1 s it then shows only the DNA scroll, places the lab camera and
 * switches the menu to Laboratory.
 */
using UnityEngine;
using System.Collections;

public class ClickableCurrencyBehaviour : MonoBehaviour
{
	public TextMesh CoinText;
	public TextMesh DNAText;
	
	public Camera LabCamera;
	public Transform LabPowerUpScroll;
	public Transform LabCharacterScroll;
	public Transform LabDNAScroll;
	public Transform LabPackScroll;
	
	private MainMenu _mainmenu;
	private Vector3 _originalscale;
	
	#region START :
	private void Awake() {
		this._mainmenu = (transform.parent.parent.GetComponent<MainMenuFrame>().Menu);
		this._originalscale = this.transform.localScale;
		
		this.CoinText.text = "" + PlayerData.CoinCount;
		this.DNAText.text = "" + PlayerData.DNACount;
	}
	
	private void OnEnable() {
		if(this._originalscale != Vector3.zero)
			this.transform.localScale = this._originalscale;
	}
	#endregion
	
	private void Update(){
		this.CoinText.text = "" + PlayerData.CoinCount;
		this.DNAText.text = "" + PlayerData.DNACount;
	}

	#region OnGUI :
	private void OnMouseUpAsButton() {
		if(!this._mainmenu.DialogFlag && !this._mainmenu.IsAnimating) {
			this._mainmenu.UIFrame.GetComponent<SFXManagerMainMenu>().playClickSFX();
			StartCoroutine("click");
		}
	}
	
	private void OnMouseDown() {
		if(!this._mainmenu.DialogFlag && !this._mainmenu.IsAnimating) {
			this.transform.localScale *= 0.9f;
		}
	}
	
	
	private void OnMouseUp() {
		if(!this._mainmenu.DialogFlag && !this._mainmenu.IsAnimating) {
			this.transform.localScale = this._originalscale;
		}
	}	
	#endregion
	 
	#region ON CLICK :
	private IEnumerator click() {
		yield return new WaitForSeconds(0.1f);
		// Exactly one of the four lab scrolls stays active. The camera's x of 60 is the position
		// used here for the DNA page.
		this.LabPowerUpScroll.gameObject.SetActive(false);
		this.LabCharacterScroll.gameObject.SetActive(false);
		this.LabDNAScroll.gameObject.SetActive(true);
		this.LabPackScroll.gameObject.SetActive(false);
		this.LabCamera.transform.localPosition = new Vector3(60f, 0f, -10f);
		
		// Checking the state first means the menu transition is not restarted when the lab is
		// already open. The scroll and camera changes still apply either way.
		if(this._mainmenu.State != MenuState.Laboratory)
			this._mainmenu.transMenu(MenuState.Laboratory);
		
		this.transform.localScale = this._originalscale;
	}
	#endregion
}
