using UnityEngine;
using System.Collections;

/// <summary>
/// Pause menu: the pause panel (Resume, Restart, Main menu) and the yes/no dialog that confirms a
/// restart or the way back to the main menu. The game stays slowed to timeScale 0.001 while it
/// shows.
/// </summary>
public class MenuPause : MonoBehaviour
{
	public GameObject PausePanel;
	public GameObject Dialog;
	
	private bool _showflag;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		this.PausePanel.SetActive(false);
		this.Dialog.SetActive(false);
	}
	#endregion
	
	#region GENERAL :
	/// <summary>
	/// True from the first setMode to a panel until resume(), also while a button has set Mode to
	/// None for its click delay.
	/// </summary>
	public bool ShowFlag {
		get { return this._showflag; }
	}
	
	public PauseMenuMode Mode { get; set; }
	
	public void setMode(PauseMenuMode mode){
		this.Mode = mode;
		if(mode != PauseMenuMode.None)
			this._showflag = true;
		
		this.PausePanel.SetActive(mode == PauseMenuMode.PauseMenu);
		this.Dialog.SetActive(mode == PauseMenuMode.DialogRestart || mode == PauseMenuMode.DialogMenu);
	}
	#endregion
	
	#region COMMANDS :
	public void resume(){
		this.setMode(PauseMenuMode.None);
		this._showflag = false;
		
		Time.timeScale = 1f;
		GameManager.PauseFlag = false;
		
		GameManager.GameCamera.resumeShake();
		GameManager.GameCamera.GetComponent<GameSoundManager>().playBGM();
	}
	
	/// <summary>
	/// As MenuGameOver.restart: fade, new run, save, then the transition scene.
	/// </summary>
	public void restart(){
		this.setMode(PauseMenuMode.None);
		StartCoroutine("restartmenu");
	}
	
	private IEnumerator restartmenu(){
		GameManager.UICamera.Fader.fadeIn(true);
		
		StatePlayer.restart();
		
		StatePlayer.setBoostValues();
		
		// The game stays paused under the fade: one real second at timeScale 0.001.
		yield return new WaitForSeconds(1f * Time.timeScale);
		
		XMLManager.writeData();
		
		// The next scenes wait in scaled time, so normal speed comes back before the load.
		Time.timeScale = 1f;
		GameManager.PauseFlag = false;
		
		Application.LoadLevel("level Transition");
	}
	
	/// <summary>
	/// As MenuGameOver.mainMenu: fade, run cleared, save, then the main menu.
	/// </summary>
	public void mainMenu(){
		this.setMode(PauseMenuMode.None);
		StartCoroutine("mainmenu");
	}
	
	private IEnumerator mainmenu(){
		GameManager.UICamera.Fader.fadeIn(true);
		
		StatePlayer.restart();
		
		yield return new WaitForSeconds(1f * Time.timeScale);
		
		StatePlayer.MenuFlag = true;
		
		XMLManager.writeData();
		
		Time.timeScale = 1f;
		GameManager.PauseFlag = false;
		
		Application.LoadLevel("Main Menu");
	}
	#endregion
}
