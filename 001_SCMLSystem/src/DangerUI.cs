/*
 * Warning marker that points at a DangerObject from the edge of the UI frame. It starts inactive.
 * show activates it and plays its sound, but only while the object has not yet been seen; hide
 * deactivates it. While the marker is shown, LateUpdate places it on the frame border
 * (FixedPosition) or clamps the object's position just inside GameManager.UICamera.UIFrame's
 * Rectangle. Update hides it whenever the player is disabled, and silences its audio by setting
 * pitch 0 while timeScale is below 1.
 */
using UnityEngine;

public class DangerUI : MonoBehaviour {
	[HideInInspector]
	public bool FixedPosition;
	
	/// <summary>
	/// Holds -1 until Awake resolves the "MyUI" layer index.
	/// </summary>
	private int _uilayer = -1;
	private DangerObject _object;
	private Transform _pointer;
	/// <summary>
	/// True while this marker is shown. This differs from DangerObject.IsRendered, which records
	/// that the hazard itself has been on screen.
	/// </summary>
	private bool _isrendered;
	private float _mindepth;
	private float _maxdepth;
	private AudioSource _audio;
	
	#region UNITY LIFE CYCLE :
	private void Awake(){
		// Deactivating in Awake keeps a freshly instantiated marker hidden until show is called.
		this.gameObject.SetActive(false);
		this._pointer = this.transform.FindChild("pointer");
		// A band of ±0.1 around the UI frame's z limits the Linecast to colliders at the frame's
		// depth.
		this._mindepth = GameManager.UICamera.UIFrame.transform.position.z - 0.1f;
		this._maxdepth = GameManager.UICamera.UIFrame.transform.position.z + 0.1f;
		this._uilayer = LayerMask.NameToLayer("MyUI");
		this._audio = this.GetComponent<AudioSource>();
	}
	
	private void Update(){
		// Only a shown marker is hidden here, so hide is not called again every frame.
		if(!StatePlayer.Enable && this._isrendered)
			this.hide();
		
		if(Time.timeScale < 1f)
			this._audio.pitch = 0f;
		else
			this._audio.pitch = 1f;
	}
	
	private void LateUpdate(){
		if(this._object.transform != null && this._isrendered) {
			if(this.FixedPosition)
				this.updateFixedPosition();
			else
				this.updatePosition();
		}
	}
	
	private void updateFixedPosition(){
		Vector3 point = GameManager.UICamera.UIFrame.transform.position;
		RaycastHit2D hit = new RaycastHit2D();
		// The line runs from the hazard toward the frame centre and is tested against only the
		// MyUI layer within the depth band. hit.point is where it first meets such a collider.
		hit = Physics2D.Linecast(this._object.transform.position, point, 1 << this._uilayer, this._mindepth, this._maxdepth);
		point = hit.point;
		point.z = this.transform.position.z;
		
		// Snaps to the nearer side, measured from the frame centre: horizontal edges keep the
		// frame's y, vertical edges keep its x.
		if(Mathf.Abs(point.x - GameManager.UICamera.UIFrame.transform.position.x) >= Mathf.Abs(point.y - GameManager.UICamera.UIFrame.transform.position.y)){
			// Example with the frame centre at (0,0) and a hit at (8,3). Since |8| ≥ |3| and 8 >
			// 0, the pointer turns to 180°, x becomes 7 and y becomes 0, so the marker sits one
			// unit inside the right side.
			if(point.x > GameManager.UICamera.UIFrame.transform.position.x){
				this._pointer.eulerAngles = new Vector3(0, 0, 180);
				point.x -= 1;
			}
			else if(point.x < GameManager.UICamera.UIFrame.transform.position.x){
				this._pointer.eulerAngles = new Vector3(0, 0, 0);
				point.x += 1;
			}
			point.y = GameManager.UICamera.UIFrame.transform.position.y;
		}
		else {
			if(point.y > GameManager.UICamera.UIFrame.transform.position.y){
				this._pointer.eulerAngles = new Vector3(0, 0, -90);
				point.y -= 1;
			}
			else if(point.y < GameManager.UICamera.UIFrame.transform.position.y){
				this._pointer.eulerAngles = new Vector3(0, 0, 90);
				point.y += 1;
			}
			point.x = GameManager.UICamera.UIFrame.transform.position.x;
		}
		this.transform.position = point;
	}
	
	private void updatePosition(){
		// The rotation that carries the marker's -right direction onto the line toward the hazard
		// is applied to the pointer child, so the pointer aims at the hazard.
		this._pointer.rotation = Quaternion.FromToRotation(-this.transform.right, this._object.transform.position - this.transform.position);
		Vector3 pos = GameManager.UICamera.UIFrame.transform.position;
		pos.z = this._object.transform.position.z;
		// Example with Rectangle x = -8 and width 16. x is clamped to [-7, 7], so a hazard at x =
		// 12 puts the marker at 7 and a hazard at x = 3 puts it at 3.
		pos.x = Mathf.Clamp(this._object.transform.position.x, GameManager.UICamera.UIFrame.Rectangle.x + 1, GameManager.UICamera.UIFrame.Rectangle.x + GameManager.UICamera.UIFrame.Rectangle.width - 1);
		pos.y = Mathf.Clamp(this._object.transform.position.y, GameManager.UICamera.UIFrame.Rectangle.y + 1, GameManager.UICamera.UIFrame.Rectangle.y + GameManager.UICamera.UIFrame.Rectangle.height - 1);
		this.transform.position = pos;
	}
	#endregion
	
	#region PUBLIC METHODS :
	public void setObject(DangerObject obj){
		this._object = obj;
	}
	
	public void show(){
		// Once the hazard has been seen, show does nothing, so the marker never returns for that
		// hazard.
		if(this._object != null && !this._object.IsRendered) {
			this._audio = this.GetComponent<AudioSource>();
			this.gameObject.SetActive(true);
			this._isrendered = true;
			if(PlayerData.EnableSFX)
				this._audio.Play();
		}
	}
	
	public void hide(){
		if(this._object != null){
			this.gameObject.SetActive(false);
			this._isrendered = false;
		}
	}
	#endregion
}
