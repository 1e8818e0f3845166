/*
 * Holds references to a jetpack's renderer and particles, and caches its Animator on Awake.
 */
using UnityEngine;

public class JetpackBehaviour : MonoBehaviour {

	public Transform JetpackRenderer;
	public ParticleSystem JetParticle;
	
	[HideInInspector]
	public Animator Animator;

	private void Awake () {
		Animator = GetComponent<Animator>();
	}
}
