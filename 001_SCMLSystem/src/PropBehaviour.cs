using UnityEngine;

public class PropBehaviour : MonoBehaviour {

    public float DestroyTime = 5.0f;
    public float MinZ;
    public float MaxZ;

	protected bool _isrendered;
    
	void Start () {
	
	}
	
	void Update () {
	
	}

	protected void destroyThis()
	{
		//destroy this object when it gets no longer rendered
		if(!_isrendered)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Destruction is delayed by DestroyTime. If the prop becomes visible again first, destroyThis
	/// sees _isrendered set and keeps the prop.
	/// </summary>
	void OnBecameInvisible()
	{
		// A prop that has never been rendered never schedules its own destruction.
		if(_isrendered)
		{
			_isrendered = false;
			Invoke("destroyThis", DestroyTime); //destroy it DestroyTime seconds after no longer rendered
		}
	}
	
	void OnBecameVisible()
	{
		if(!_isrendered)
		{
			_isrendered = true;
		}
	}
}
