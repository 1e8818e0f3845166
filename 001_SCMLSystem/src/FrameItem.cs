/*
 * Rescales a child of a GUIFrame to offset camera aspect. Start takes the GUIFrame's camera, or
 * Camera.main if that is null, stores the default scale and calls initSize. Only the x or the y
 * scale changes, measured against the default.
 */
using UnityEngine;

public class FrameItem : MonoBehaviour {
	public bool AutoResize;
	
	private Camera _camera;
	private Vector3 _defaultsize;
	private Vector3 _currentsize;
	
	private void Start() {
		Camera temp = this.transform.parent.GetComponent<GUIFrame>().GUICamera;
		if(temp != null)
			this._camera = temp;
		else {
			this._camera = Camera.main;
			print(this.gameObject.name + " can't find camera. will be set to main camera");
		}
		this._defaultsize = this.transform.localScale;
		this._currentsize = this._defaultsize;
		
		this.initSize();
	}
	
	private void Update() {
		
	}
	public void initSize() {
		// For an aspect of zero or more, AutoResize adjusts the height and otherwise the width.
		if(Camera.main.aspect >= 0f) {
			if(this.AutoResize)
				this.adjustHeight();
			else
				this.adjustWidth();
		}
		else {
			if(this.AutoResize)
				this.adjustWidth();
			else
				this.adjustHeight();
		}
	}
	
	private void adjustWidth() {
		float tempSquareAspect = 1.6666666f;
		float tempCurrentAspect = this._camera.aspect;
		
		// Example with aspect 16/9. 1.6666666 / 1.7778 gives 0.9375 times the default x.
		this._currentsize.x = this._defaultsize.x * ((tempSquareAspect)/(tempCurrentAspect));
		this.transform.localScale = this._currentsize;
	}
	
	private void adjustHeight() {
		float tempSquareAspect = 0.6f;
		// Dividing by 1/aspect multiplies by aspect. With 16/9 the y scale becomes 0.6 * 1.7778,
		// about 1.0667 times the default.
		float tempCurrentAspect = 1/this._camera.aspect;
		
		this._currentsize.y = this._defaultsize.y * ((tempSquareAspect)/(tempCurrentAspect));
		this.transform.localScale = this._currentsize;
	}
}
