using UnityEngine;

/// <summary>
/// Button of the daily challenge dialog: pays the completed challenge's reward, closes the dialog
/// and gives the menu back its buttons.
/// </summary>
public class ClaimMenuBehaviour : MonoBehaviour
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
		this._mainmenu.UIFrame.GetComponent<SFXManagerMainMenu>().playClickSFX();
		PlayerData.DailyChallenge.getReward();
		PlayerData.DailyCompleteCount++;
		XMLManager.writeData();
		
		this.transform.localScale = this._originalscale;
		this._mainmenu.UIFrame.DialogDailyChallenge.gameObject.SetActive(false);
		this._mainmenu.DialogFlag = false;
		this._mainmenu.UIFrame.setMenu(true);
	}
	
	private void OnMouseDown() {
		this.transform.localScale *= 0.9f;
	}
	
	private void OnMouseUp() {
		this.transform.localScale = this._originalscale;
	}
	#endregion
}
