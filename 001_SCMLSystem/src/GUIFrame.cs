/*
 * Full-screen frame sized to its parent camera's orthographic view. It exposes that view as a
 * world-space Rect. Awake reads the parent's camera and calls initSize, which sets localScale to
 * the view size. The Rectangle is re-centred on the frame's position every frame, in Update or,
 * with LastUpdate set, in LateUpdate after the Update calls of other scripts.
 */
using UnityEngine;

public class GUIFrame : MonoBehaviour {
	/// <summary>
	/// Set this when the frame moves during Update, so the Rectangle is read after that movement.
	/// </summary>
	public bool LastUpdate;
	
	[HideInInspector]
	public Camera GUICamera;
	
	protected Vector3 _size;
	private Rect _rectangle;
	
	#region START :
	private void Awake() {
		try{
			this.GUICamera = transform.parent.camera;
		}
		catch{
			Debug.Log("Parent doesn't have camera");
		}
		this._rectangle = new Rect(0,0,0,0);
		// initSize runs with the camera from the line above, so the frame's parent is expected to
		// have a camera.
		this.initSize(this.GUICamera.orthographicSize, this.GUICamera.aspect);
	}
	#endregion
	
	#region UPDATE :
	private void Update() {
		
		if(!this.LastUpdate) {
			this._rectangle.x = this.transform.position.x - this._size.x/2;
			this._rectangle.y = this.transform.position.y - this._size.y/2;
			this._rectangle.width = this._size.x;
			this._rectangle.height = this._size.y;
		}
	}
	
	private void LateUpdate() {
		if(this.LastUpdate) {
			this._rectangle.x = this.transform.position.x - this._size.x/2;
			this._rectangle.y = this.transform.position.y - this._size.y/2;
			this._rectangle.width = this._size.x;
			this._rectangle.height = this._size.y;
		}
	}
	#endregion
	
	#region PUBLIC METHOD :
	public void initSize(float orthographicSize, float aspectRatio) {
        // Example with orthographicSize 5 and aspect 1.6. The view is 10 high and 16 wide, so a
        // frame at (0,0) gets a Rectangle from x -8, y -5.
        float vertical_size = orthographicSize * 2f;
        float horizontal_size = aspectRatio * vertical_size;

        this._size = new Vector3(horizontal_size, vertical_size, 1f);

        this.transform.localScale = this._size;
        this._rectangle.width = this._size.x;
        this._rectangle.height = this._size.y;
	}
	#endregion
	
	#region GENERAL :
	public Rect Rectangle {
		get {
			return this._rectangle;
		}
	}

	#endregion
}
