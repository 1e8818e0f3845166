/*
 * Confirm button for the pause menu's dialogs. It reads which dialog is open, clears the mode,
 * plays click feedback and after about 0.3 real seconds calls restart() for DialogRestart or
 * mainMenu() for DialogMenu; in any other mode it only restores its scale.
 */
using UnityEngine;
using System.Collections;

public class ButtonYesP : MonoBehaviour
{
	private PauseMenuMode _lastmode;
	private Vector3 _originalscale;
	
	private void Awake()
	{
		_originalscale = transform.localScale;
	}
	
	private void OnEnable()
	{
		if (_originalscale != Vector3.zero)
		{
			transform.localScale = _originalscale;
		}
	}
	
	private void OnMouseUpAsButton()
	{
		StartCoroutine("click");
	}
	
	private IEnumerator click()
	{
		// The mode must be saved here, because it is set to None below before the delayed action
		// reads it.
		if (GameManager.UICamera.UIFrame.PauseMenu.Mode == PauseMenuMode.DialogRestart)
		{
			_lastmode = PauseMenuMode.DialogRestart;
		}
		else if (GameManager.UICamera.UIFrame.PauseMenu.Mode == PauseMenuMode.DialogMenu)
		{
			_lastmode = PauseMenuMode.DialogMenu;
		}
		else
		{
			_lastmode = PauseMenuMode.None;
		}
		
		GameManager.UICamera.UIFrame.PauseMenu.Mode = PauseMenuMode.None;
		Time.timeScale = 0.001f;
		
		yield return new WaitForEndOfFrame();
		GameManager.UICamera.playClickSFX();
		Instantiate(GameManager.UICamera.UIFrame.ButtonFX, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(.3f * Time.timeScale);
		
		if (_lastmode == PauseMenuMode.DialogRestart)
		{
			GameManager.UICamera.UIFrame.PauseMenu.restart();
		}
		else if (_lastmode == PauseMenuMode.DialogMenu)
		{
			GameManager.UICamera.UIFrame.PauseMenu.mainMenu();
		}
		// Reached whichever branch ran above, so the press scale is restored in each of the three
		// cases.
		transform.localScale = _originalscale;
	}
	
	private void OnMouseDown()
	{
		transform.localScale *= 0.9f;
	}
	
	private void OnMouseUp()
	{
		transform.localScale = _originalscale;
	}
}
