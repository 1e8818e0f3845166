/*
 * Tapping this panel skips the game-over count, at most once and only before GameoverMenu is
 * Finished.
 */
using UnityEngine;

public class TouchPanelG : MonoBehaviour
{
	private bool _istouched = false;
	
	private void OnMouseUpAsButton()
	{
		if (!GameManager.UICamera.UIFrame.GameoverMenu.Finished && !_istouched)
		{
			_istouched = true;
			GameManager.UICamera.UIFrame.GameoverMenu.skip();
		}
	}
}
