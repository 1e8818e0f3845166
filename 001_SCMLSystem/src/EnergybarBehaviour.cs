/*
 * Energy bar that scales its fill on x to the player's current energy share, with animated show
 * and hide. Awake sets the fill once and deactivates the object, so the bar stays hidden until
 * show is called.
 */
using UnityEngine;

public class EnergybarBehaviour : MonoBehaviour
{
	public Transform ProgressFill;
	
	[HideInInspector]
	public Animator animator;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		this.animator = this.GetComponent<Animator>();
		this.updateValue();
		this.gameObject.SetActive(false);
	}
	
	private void Start(){
		
	}
	
	private void Update(){
		
	}
	#endregion
	
	#region CONTROL BAR :
	public void updateValue(){
		// Update is empty, so the fill changes only when updateValue is called. For example, 30 /
		// 120 energy gives an x scale of 0.25.
		Vector3 value = new Vector3(StatePlayer.CurrentEnergy/StatePlayer.MaxEnergy, 1f, 1f);
		this.ProgressFill.localScale = value;
	}
	#endregion
	
	#region ANIMATOR CONTROLLER :
	public void hide(){
		if(Time.timeScale > 0f)
			this.animator.speed = 1f/Time.timeScale;
		this.animator.Play("hide");
	}
	
	public void show(){
		if(Time.timeScale > 0f)
			this.animator.speed = 1f/Time.timeScale;
		this.gameObject.SetActive(true);
		this.animator.Play("show");
	}
	#endregion
}
