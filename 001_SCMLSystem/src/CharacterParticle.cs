using UnityEngine;

public class CharacterParticle : MonoBehaviour {
	
	private ParticleSystem _particle;
	
	// The initial value of particle start size
	private float _particlestartsize;
	// The initial value of the object scale
	private float _originalscale;
	// The initial value of the gravity modifier
	private float _originalgravity;
	
	void  Awake (){
		
		_particle = GetComponent<ParticleSystem>();
		_particlestartsize = _particle.startSize;
		
		// squared length of vector 
		_originalscale = transform.lossyScale.sqrMagnitude;
		
		_originalgravity = _particle.gravityModifier;
	}
	
	void Update () {
		// Size and gravity scale with the squared scale ratio, so doubling the scale gives four
		// times the start size and gravity.
		_particle.startSize = _particlestartsize * transform.lossyScale.sqrMagnitude / _originalscale; 
		
		_particle.gravityModifier = _originalgravity *  transform.lossyScale.sqrMagnitude / _originalscale; 
		
		// A negative x scale means the character faces left; the particles are turned 180 degrees
		// to match.
		if (transform.lossyScale.x < 0) {
			
			if (transform.eulerAngles.y < 180) {
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x,180,transform.eulerAngles.z);
			}
		}
		else	if (transform.lossyScale.x > 0) {
			
			if (transform.eulerAngles.y > 0) {
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x,0,transform.eulerAngles.z);
			}
		}
	}
}
