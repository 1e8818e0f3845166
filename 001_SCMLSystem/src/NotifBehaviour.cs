using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Achievement notification. Calls only queue the achievement, so they work before Awake and while
/// the window is inactive (MenuGameOver moves it under the game-over screen); the queue is shown one
/// name at a time once the window is active.
/// </summary>
public class NotifBehaviour : MonoBehaviour
{
	public float DisplayTime = 2f;
	
	private Queue<int> _queue = new Queue<int>();
	private float _timer;
	
	private Animator _animator;
	private TextMesh _text;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		this._animator = this.GetComponent<Animator>();
		this._text = this.GetComponent<TextMesh>();
		this._text.text = "";
	}
	
	private void Update(){
		if(this._timer > 0f) {
			this._timer -= Time.deltaTime;
			if(this._timer <= 0f) {
				this._animator.Play("hide");
				this._text.text = "";
			}
		}
		else if(this._queue.Count > 0) {
			this._text.text = PlayerData.Achievements[this._queue.Dequeue()].Name;
			this._animator.Play("show");
			this._timer = this.DisplayTime;
		}
	}
	#endregion
	
	#region PUBLIC METHOD :
	/// <summary>
	/// Shows achievement i; ShowFlag keeps it from being announced again.
	/// </summary>
	public void showNotification(int i){
		PlayerData.Achievements[i].ShowFlag = true;
		this._queue.Enqueue(i);
	}
	#endregion
}
