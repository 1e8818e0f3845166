using UnityEngine;

/// <summary>
/// HUD pause button. A click, or Escape while no menu is open, pauses the game and opens the pause
/// menu; only while the button is shown and the player is alive. Starts active; Awake hides it until
/// show().
/// </summary>
public class PauseBehaviour : MonoBehaviour
{
	private Animator _animator;
	private bool _shown;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		this._animator = this.GetComponent<Animator>();
		this.gameObject.SetActive(false);
	}
	
	private void Update(){
		// Key down here, while the dialog's No button takes Escape on key up only while the menu
		// is open, so one press never does both.
		if(Input.GetKeyDown(KeyCode.Escape))
			this.pause();
	}
	
	private void OnMouseUpAsButton(){
		this.pause();
	}
	#endregion
	
	#region PAUSE :
	private void pause(){
		if(this._shown && StatePlayer.Enable && !GameManager.UICamera.UIFrame.PauseMenu.ShowFlag) {
			Time.timeScale = 0.001f;
			GameManager.PauseFlag = true;
			
			GameManager.UICamera.playClickSFX();
			GameManager.GameCamera.pauseShake();
			GameManager.GameCamera.GetComponent<GameSoundManager>().pauseBGM();
			
			GameManager.UICamera.UIFrame.PauseMenu.setMode(PauseMenuMode.PauseMenu);
		}
	}
	#endregion
	
	#region ANIMATOR CONTROLLER :
	public void hide(){
		this._shown = false;
		if(Time.timeScale > 0f)
			this._animator.speed = 1f/Time.timeScale;
		this._animator.Play("hide");
	}
	
	public void show(){
		this._shown = true;
		if(Time.timeScale > 0f)
			this._animator.speed = 1f/Time.timeScale;
		this.gameObject.SetActive(true);
		this._animator.Play("show");
	}
	#endregion
}
