/*
 * Pause-menu button that, while the pause menu's ShowFlag is set, clears the menu mode, plays
 * click feedback and then opens DialogMenu. Pressing shrinks it to 90%, and the scale captured in
 * Awake is restored on release, on re-enable and when the click ends.
 */
using UnityEngine;
using System.Collections;

public class ButtonMainMenuP : MonoBehaviour
{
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
		if (GameManager.UICamera.UIFrame.PauseMenu.ShowFlag)
		{
			GameManager.UICamera.UIFrame.PauseMenu.Mode = PauseMenuMode.None;
			Time.timeScale = 0.001f;
			
			yield return new WaitForEndOfFrame();
			GameManager.UICamera.playClickSFX();
			Instantiate(GameManager.UICamera.UIFrame.ButtonFX, transform.position, Quaternion.identity);
			// With timeScale at 0.001, this waits 0.0003 scaled seconds, which is about 0.3 real
			// seconds.
			yield return new WaitForSeconds(.3f * Time.timeScale);
			GameManager.UICamera.UIFrame.PauseMenu.setMode(PauseMenuMode.DialogMenu);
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
