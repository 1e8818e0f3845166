/*
 * In-game coin and DNA counter, refreshed every frame from PlayerData, with animated show and
 * hide. show activates the object before playing "show". hide only plays "hide" and leaves the
 * object active.
 */
using UnityEngine;

public class CurrencyBehaviour : MonoBehaviour
{
	public TextMesh CoinText;
	public TextMesh DNAText;
	
	private Animator _animator;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){	
		this.CoinText.text = "" + PlayerData.CoinCount;
		this.DNAText.text = "" + PlayerData.DNACount;
		
		this._animator = this.GetComponent<Animator>();
	}
	
	private void Update(){
		this.CoinText.text = "" + PlayerData.CoinCount;
		this.DNAText.text = "" + PlayerData.DNACount;
	}
	#endregion
	
	#region ANIMATOR CONTROLLER :
	public void hide(){
		// Speed 1/timeScale keeps the animation at real-time pace. At timeScale 0 the previous
		// speed is kept, which avoids a division by zero.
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
