using UnityEngine;

/// <summary>
/// Greenprint counter of the HUD: shows how many of the four warp machines are collected. Starts
/// active; Awake hides it until show().
/// </summary>
public class WarpDock : MonoBehaviour
{
	private Animator _animator;
	private TextMesh _text;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		this._animator = this.GetComponent<Animator>();
		this._text = this.GetComponent<TextMesh>();
		this.setTexture(StatePlayer.MachineCount);
		this.gameObject.SetActive(false);
	}
	#endregion
	
	#region PUBLIC METHOD :
	/// <summary>
	/// Stands for the dock texture of n machines (0..4).
	/// </summary>
	public void setTexture(int n){
		this._text.text = n + "/4";
	}
	#endregion
	
	#region ANIMATOR CONTROLLER :
	public void hide(){
		if(Time.timeScale > 0f)
			this._animator.speed = 1f/Time.timeScale;
		this._animator.Play("hide");
	}
	
	public void show(){
		if(Time.timeScale > 0f)
			this._animator.speed = 1f/Time.timeScale;
		this.gameObject.SetActive(true);
		this._animator.Play("show");
	}
	#endregion
}
