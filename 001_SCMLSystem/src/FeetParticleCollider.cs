/*
 * Landing detector. Each frame it casts a line from this object to its first child against the
 * Platform layer. The first frame of contact after being clear shakes the camera, plays the sound
 * if SFX is on and spawns dust at the hit point. _spawnflag re-arms once the line is clear again.
 */
using UnityEngine;

public class FeetParticleCollider : MonoBehaviour {
	public Transform LandParticleTemplate;
	private AudioSource _audio;
	private Transform _gdetector;
	private int _platformid;	
	private RaycastHit2D _hit;
	private bool _spawnflag;
	// Use this for initialization
	void Awake () {
		_audio = GetComponent<AudioSource>();
		_platformid = LayerMask.NameToLayer("Platform");
		_gdetector = transform.GetChild(0);
	}
	
	// Update is called once per frame
	void Update () {
		// Shifting 1 by the layer index builds a mask that contains only Platform.
		_hit = Physics2D.Linecast(transform.position, _gdetector.position, 1 << _platformid);
		if(_hit.transform != null){
			if(_spawnflag){
				GameManager.GameCamera.startShake(1, 0.1f);
				if(PlayerData.EnableSFX) _audio.Play();
				Instantiate(LandParticleTemplate, _hit.point, LandParticleTemplate.rotation);
				_spawnflag = false;
			}
		}else{
			_spawnflag = true;
		}
	}
}
