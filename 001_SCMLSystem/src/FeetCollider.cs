/*
 * Trigger for the sole of the feet. A boosted player turns it to bone: meat particles appear, the
 * sprite is swapped and the collider is turned off. Otherwise the player is always damaged, with
 * the side judged against TrippedLimit. A shield also swaps in the bone sprite. A shield or
 * invulnerability turns the collider off, so the hit lands once.
 */
using UnityEngine;

public class FeetCollider : MonoBehaviour {
	public Transform TrippedLimit;
	public Transform MeatParticleTemplate;
	private SCMLSprite _animationsprite;
	public Sprite BoneSprite;
	
	void Awake () {
		// The animated sprite sits two parents up from this collider.
		_animationsprite = transform.parent.parent.GetComponent<SCMLSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player"){
			if(StatePlayer.IsEnergyBoosted){
					Instantiate(MeatParticleTemplate, transform.position, MeatParticleTemplate.rotation);
					swapTexture();
					collider2D.enabled = false;
			}else{
				if(StatePlayer.CurrentShield > 0){
					Instantiate(MeatParticleTemplate, transform.position, MeatParticleTemplate.rotation);
					swapTexture();
					collider2D.enabled = false;
				}

				// Right of TrippedLimit gives kill_trip with (170, 130); otherwise kill_crash with
				// (-170, 140).
				if(other.transform.position.x > TrippedLimit.position.x){
					
					other.GetComponent<CharacterManager>().applyDamage("kill_trip", new Vector2(170, 130));
				}else{
					
					other.GetComponent<CharacterManager>().applyDamage("kill_crash", new Vector2(-170, 140));
				}
				if(StatePlayer.CurrentShield > 0 || StatePlayer.IsInvulnerable){
					collider2D.enabled = false;
				}
			}
		}
	}
		


	/// <summary>
	/// Replaces giantfeet_01 in SpriteList so later frames draw BoneSprite. It also sets the sprite
	/// on the matching bone's child renderer for the current frame, and on this object's own
	/// renderer. Only the first match in each list changes.
	/// </summary>
	private void swapTexture(){
		for(int i = 0; i < _animationsprite.SpriteList.Count; i++){
			if(_animationsprite.SpriteList[i].name == "giantfeet_01"){
				_animationsprite.SpriteList[i] = BoneSprite;
				break;
			}
		}
		for (int i = 0; i < _animationsprite.Bones.Count; i ++) {
			if(_animationsprite.Bones[i].name == "giantfeet_01"){
				_animationsprite.Bones[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = BoneSprite;
				break;
			}
		}
		GetComponent<SpriteRenderer>().sprite = BoneSprite;
		
	}


}
