using UnityEngine;

/// <summary>
/// HUD display of the run's distance and biogel. Starts active; Awake hides it until show().
/// </summary>
public class ScoreBehaviour : MonoBehaviour
{
	private Animator _animator;
	private TextMesh _text;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		this._animator = this.GetComponent<Animator>();
		this._text = this.GetComponent<TextMesh>();
		this.Update();
		this.gameObject.SetActive(false);
	}
	
	private void Update(){
		this._text.text = (int)StatePlayer.Distance + "m  " + StatePlayer.Coin + " biogel";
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
