/*
 * Pause-menu button that, while the pause menu's ShowFlag is set, clears the menu mode, plays
 * click feedback and after about 0.3 real seconds opens DialogRestart. ButtonYesP reads that mode
 * to choose restart().
 */
using UnityEngine;
using System.Collections;

public class ButtonRestartP : MonoBehaviour
{
	private Vector3 _originalscale;
	
	private void Awake()
	{
		_originalscale = transform.localScale;
	}
	
	private void OnEnable()
	{
		// A zero captured scale is skipped; otherwise a button left at 90% by an interrupted press
		// returns to full size.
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
		if (GameManager.UICamera.UIFrame.PauseMenu.ShowFlag)
		{
			GameManager.UICamera.UIFrame.PauseMenu.Mode = PauseMenuMode.None;
			Time.timeScale = 0.001f;
			
			yield return new WaitForEndOfFrame();
			GameManager.UICamera.playClickSFX();
			Instantiate(GameManager.UICamera.UIFrame.ButtonFX, transform.position, Quaternion.identity);
			yield return new WaitForSeconds(.3f * Time.timeScale);
			GameManager.UICamera.UIFrame.PauseMenu.setMode(PauseMenuMode.DialogRestart);
			transform.localScale = _originalscale;
		}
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
