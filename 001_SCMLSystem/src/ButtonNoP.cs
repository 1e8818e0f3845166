/*
 * Pause-menu button that returns the menu to PauseMenu mode in two ways: on click, after click
 * feedback and about 0.3 real seconds, or at once when Escape is released. Unlike the other pause
 * buttons, its click does not check ShowFlag. Pressing shrinks it, and release restores the Awake
 * scale.
 */
using UnityEngine;
using System.Collections;

public class ButtonNoP : MonoBehaviour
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
	
	// Update is called once per frame
	private void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			GameManager.UICamera.playCancelSFX();
			GameManager.UICamera.UIFrame.PauseMenu.setMode(PauseMenuMode.PauseMenu);
		}
	}
	
	private void OnMouseUpAsButton()
	{
		// The coroutine is started by its name, so renaming click breaks this call without a
		// compile error.
		StartCoroutine("click");
	}
	
	private IEnumerator click()
	{
		GameManager.UICamera.UIFrame.PauseMenu.Mode = PauseMenuMode.None;
		Time.timeScale = 0.001f;
		
		yield return new WaitForEndOfFrame();
		GameManager.UICamera.playClickSFX();
		Instantiate(GameManager.UICamera.UIFrame.ButtonFX, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(.3f * Time.timeScale);
		GameManager.UICamera.UIFrame.PauseMenu.setMode(PauseMenuMode.PauseMenu);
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
