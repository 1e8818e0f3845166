using UnityEngine;

/// <summary>
/// Removes a spawned effect DestroyTime seconds after it starts.
/// </summary>
public class ParticleDestroyer : MonoBehaviour {
	public float DestroyTime;

	// Use this for initialization
	void Start () {
		Invoke("destroyIt", DestroyTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void destroyIt(){
		Destroy(gameObject);
	}
}
