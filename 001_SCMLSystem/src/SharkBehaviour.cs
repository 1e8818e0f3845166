/*
 * Shark controller that its child colliders call. Jaw plays the pop out animation and hides the
 * warning. DestroyShark turns off the fin and head colliders, hides the warning, optionally spawns
 * particles at z -7 and deactivates the shark.
 */
using UnityEngine;

public class SharkBehaviour : MonoBehaviour {
	public Animator Animator;
	public Transform ParticleTemplate;
	public Transform SharkFin;
	public Transform SharkHead;
	public Transform DangerObj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void DestroyShark(){
		SharkFin.collider2D.enabled = false;
		SharkHead.collider2D.enabled = false;
		DangerObj.gameObject.SetActive(false);
		// ParticleTemplate is optional; when it is null the effect is skipped.
		if(ParticleTemplate != null){
			Instantiate(ParticleTemplate, new Vector3(transform.position.x, transform.position.y, -7), ParticleTemplate.rotation);
		}
		gameObject.SetActive(false);
	}
	public void Jaw(){
		Animator.Play("pop out");
		DangerObj.gameObject.SetActive(false);
	}
}
