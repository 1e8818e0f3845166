using UnityEngine;

/// <summary>
/// Banner naming the power-up just taken. The supercharge, warp and jetpack wait on their Playing
/// flag, which stays true for DisplayTime seconds of game time after the matching spawn. Stays
/// active: its Update clears the flags.
/// </summary>
public class PowerbarBehaviour : MonoBehaviour
{
	public float DisplayTime = 1.5f;
	
	private Animator _animator;
	private TextMesh _text;
	
	private float _timer;
	private float _energytime;
	private float _warptime;
	private float _jetpacktime;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		this._animator = this.GetComponent<Animator>();
		this._text = this.GetComponent<TextMesh>();
		if(this._text != null)
			this._text.text = "";
	}
	
	private void Update(){
		this._energytime -= Time.deltaTime;
		this._warptime -= Time.deltaTime;
		this._jetpacktime -= Time.deltaTime;
		
		if(this._timer > 0f) {
			this._timer -= Time.deltaTime;
			if(this._timer <= 0f) {
				this._animator.Play("hide");
				if(this._text != null)
					this._text.text = "";
			}
		}
	}
	#endregion
	
	#region FLAGS :
	public bool PlayingEnergy {
		get { return this._energytime > 0f; }
	}
	
	public bool PlayingWarp {
		get { return this._warptime > 0f; }
	}
	
	public bool PlayingJetpack {
		get { return this._jetpacktime > 0f; }
	}
	
	public void resetFlags(){
		this._energytime = 0f;
		this._warptime = 0f;
		this._jetpacktime = 0f;
	}
	#endregion
	
	#region SPAWN :
	public void spawnShield(){
		this.play("Shield");
	}
	
	public void spawnMuncher(){
		this.play("Muncher");
	}
	
	public void spawnEnergy(){
		this.play("Supercharge");
		this._energytime = this.DisplayTime;
	}
	
	public void spawnWarp(){
		this.play("Warp");
		this._warptime = this.DisplayTime;
	}
	
	public void spawnJetpack(){
		this.play("Jetpack");
		this._jetpacktime = this.DisplayTime;
	}
	
	public void spawnSplicer(){
		this.play("Splicer");
	}
	
	private void play(string power){
		// The state of each power-up is named as the power-up.
		this._animator.Play(power);
		if(this._text != null)
			this._text.text = power;
		this._timer = this.DisplayTime;
	}
	#endregion
}
