using UnityEngine;

public class CountDownBehaviour : MonoBehaviour {

	private Animator _animator;
	
	// Use this for initialization
	private void Awake () 
	{
		gameObject.SetActive(false);
		_animator = GetComponent<Animator>(); 
	}
	
	private void Start () 
	{
	}
	
	// Update is called once per frame
	private void Update () 
	{
		
	}
	
	public void playAnimation()
	{
		// Activate first; an inactive object's animator cannot play.
		gameObject.SetActive(true);
		_animator.Play("go");
		// Each call queues its own hide.
		Invoke("deactivate", 4.5f);
	}
	
	private void deactivate()
	{
		gameObject.SetActive(false);
	}
}
