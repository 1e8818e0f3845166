/*
 * Screen fader on a camera. fadeIn and fadeOut each start a coroutine that waits at least one
 * frame and then for any running fade to end, using _playing_flag, so fades play one after
 * another. Fading in plays "IN", optionally shows the loading object and leaves the camera
 * clearing to solid black. Fading out hides the loading object at once, switches to depth-only
 * clearing and plays "OUT".
 */
using UnityEngine;
using System.Collections;

public class FaderBehaviour : MonoBehaviour
{
	public Transform LoadingObject;
	
	private Animator _animator;
	
	private bool _loading_flag;
	private bool _playing_flag;

	
	#region AWAKE :
	private void Awake(){
		if(this._animator == null)
			this._animator = this.GetComponent<Animator>();
	}
	
	#endregion
	
	#region FADE IN :
	public void fadeIn(bool showLoading){
		if(this._animator == null)
			this._animator = this.GetComponent<Animator>();
		
		this._loading_flag = showLoading;
		
		StartCoroutine("fadein");
	}
	
	private IEnumerator fadein(){
		this._animator.speed = 1f/Time.timeScale;
		yield return new WaitForEndOfFrame();
		
		// This waits while another fade coroutine holds the flag. That fade clears the flag after
		// its final wait.
		while(this._playing_flag){
			yield return new WaitForEndOfFrame();
		}
		
		this._playing_flag = true;
		
		this._animator.Play("IN");
		// WaitForSeconds counts scaled time, so 0.6 * timeScale is about 0.6 real seconds. At
		// timeScale 0.5, for example, it waits 0.3 scaled seconds.
		yield return new WaitForSeconds(0.6f * Time.timeScale);
		
		this.LoadingObject.gameObject.SetActive(this._loading_flag);
		
		// Solid black clearing keeps the screen dark after the "IN" animation ends.
		this.camera.clearFlags = CameraClearFlags.SolidColor;
		this.camera.backgroundColor = Color.black;
		
		this._playing_flag = false;
	}
	#endregion
	
	#region FADE OUT :
	public void fadeOut(){
		if(this._animator == null)
			this._animator = this.GetComponent<Animator>();
		
		this._loading_flag = false;
		this.LoadingObject.gameObject.SetActive(false);
		StartCoroutine("fadeout");
	}
	
	private IEnumerator fadeout(){	
		this._animator.speed = 1f/Time.timeScale;
		yield return new WaitForEndOfFrame();
		
		while(this._playing_flag){
			yield return new WaitForEndOfFrame();
		}
		
		this._playing_flag = true;
		
		this.camera.clearFlags = CameraClearFlags.Depth;
		this._animator.Play("OUT");
		// This wait is not multiplied by timeScale, so it lasts 0.4 scaled seconds.
		yield return new WaitForSeconds(0.4f);
		
		this._playing_flag = false;
	}
	
	#endregion
}
