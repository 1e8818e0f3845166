using UnityEngine;
using System.Collections;

/// <summary>
/// Game-over button that returns to the main menu once the end-of-run count has finished.
/// </summary>
public class ButtonMainMenuG : MonoBehaviour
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
		// Ignored while the count runs; a tap then goes to the touch panel, which skips it.
		if (GameManager.UICamera.UIFrame.GameoverMenu.Finished)
		{
			yield return new WaitForEndOfFrame();
			GameManager.UICamera.playClickSFX();
			Instantiate(GameManager.UICamera.UIFrame.ButtonFX, transform.position, Quaternion.identity);
			// Normal time here: the game-over screen does not slow the game.
			yield return new WaitForSeconds(.3f);
			GameManager.UICamera.UIFrame.GameoverMenu.mainMenu();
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
