/*
 * Hazard that owns an off-screen warning marker. spawnDangerUI creates the marker from
 * DangerTemplate and links the marker back to this object. The first time the hazard becomes
 * visible, the marker is hidden for good.
 */
using UnityEngine;

public class DangerObject : MonoBehaviour {
	public DangerUI DangerTemplate;
	[HideInInspector]
	public bool IsRendered;
	[HideInInspector]
	public DangerUI UIDanger;
	
	#region UNITY LIFE CYCLE :
	#endregion
	
	#region ON DESTROY/RENDERED :
	private void OnDestroy(){
		if(this.UIDanger != null){
			Destroy(this.UIDanger.gameObject);
		}
	}
	
	private void OnBecameVisible(){
		if(!this.IsRendered && this.UIDanger != null){
			this.IsRendered = true;
			this.UIDanger.hide();
		}
	}
	#endregion
	
	#region PUBLIC METHOD :
	public void spawnDangerUI(){
		this.UIDanger = (DangerUI)Instantiate(this.DangerTemplate,  this.transform.position, Quaternion.identity);
		this.UIDanger.setObject(this);
		// The marker is parented to the root, not to the hazard, so its placement does not inherit
		// the hazard's transform. OnDestroy below still removes it with the hazard.
		this.UIDanger.transform.parent = this.transform.root;
	}
	#endregion
}
