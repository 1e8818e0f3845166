using UnityEngine;
using System.Collections;

/// <summary>
/// Main-menu controller: the current screen, the transitions between screens, and the flags the
/// menu buttons check before they act.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public MainMenuFrame UIFrame;
	public float TransitionTime = 0.5f;
	
	[HideInInspector]
	public bool DialogFlag;
	
	private Animator _animator;
	private MenuState _state;
	private bool _isanimating;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		this._animator = this.GetComponent<Animator>();
		// Back from a run the menu opens on its main screen, otherwise on the front screen.
		this._state = StatePlayer.MenuFlag ? MenuState.MainMenu : MenuState.Front;
		this._animator.Play(this._state.ToString());
		StatePlayer.MenuFlag = false;
	}
	#endregion
	
	#region GENERAL :
	public Animator Animator {
		get { return this._animator; }
	}
	
	public bool IsAnimating {
		get { return this._isanimating; }
	}
	
	public MenuState State {
		get { return this._state; }
	}
	#endregion
	
	#region MENU COMMAND :
	/// <summary>
	/// Back: a sub-screen returns to the main menu, the main menu to the front screen.
	/// </summary>
	public void buttonCommand(){
		if(this.DialogFlag || this._isanimating || this._state == MenuState.Front)
			return;
		
		this.UIFrame.GetComponent<SFXManagerMainMenu>().playCancelSFX();
		this.transMenu(this._state == MenuState.MainMenu ? MenuState.Front : MenuState.MainMenu);
	}
	
	public void transMenu(MenuState state){
		this._state = state;
		StartCoroutine("transition");
	}
	
	private IEnumerator transition(){
		// Buttons ignore taps until the screen's animation has played.
		this._isanimating = true;
		this._animator.Play(this._state.ToString());
		yield return new WaitForSeconds(this.TransitionTime);
		this._isanimating = false;
	}
	#endregion
}
