/*
 * Runs the giant-feet hazard through an SCMLSprite. Awake freezes the animation at speed 0, hides
 * it unless PreEnable is set, and turns off the foot and body colliders. play, called from
 * FeetTrigger, shows the sprite, activates the landing detector, starts the current animation at a
 * speed scaled by the player's speed, and enables the colliders. WalkListener hides the danger UI
 * when a walk ends, and after longwalk it queues longwalkstay.
 */
using UnityEngine;

public class FeetBehaviour : MonoBehaviour {
	public FeetCollider FeetCollider;
	public FeetBody FeetBody;
	public FeetParticleCollider FeetParticleCollider;
	public FeetTrigger FeetTrigger;
	[HideInInspector] public SCMLSprite AnimationSprite;
	public bool PreEnable = true;

	void Awake () {
		AnimationSprite = GetComponent<SCMLSprite>();
		AnimationSprite.setSpeed(0);
		AnimationSprite.IsRendered = PreEnable;
		FeetCollider.collider2D.enabled = false;
		FeetBody.collider2D.enabled = false;
	}
		
	public void play(){
		float speedconst = 0;
		AnimationSprite.IsRendered = true;
		FeetParticleCollider.gameObject.SetActive(true);
		if(AnimationSprite.AnimName == "stay" || AnimationSprite.AnimName == "longwalkstay"){
			// Standing animations run at (CharacterSpeed+5)*31, so a speed of 5 gives 310. Walking
			// animations run at (CharacterSpeed+5)*76, which gives 760, and they get an end
			// listener.
			speedconst = (StatePlayer.CharacterSpeed + 5) * 31;
			AnimationSprite.setSpeed(speedconst);
			AnimationSprite.playAnimation(AnimationSprite.AnimName);
		}else{
			speedconst = (StatePlayer.CharacterSpeed + 5) * 76;
			AnimationSprite.setSpeed(speedconst);
			AnimationSprite.playAnimation(AnimationSprite.AnimName, new WalkListener(this));
		}
		FeetCollider.collider2D.enabled = true;
		FeetBody.collider2D.enabled = true;
	}


	private class WalkListener : ISCMLListener {
		private FeetBehaviour _feet;
		public WalkListener(FeetBehaviour feet){
			_feet = feet;
		}

		public void onAnimationEnd(SCMLSprite animationSprite){
			if(_feet.FeetCollider.GetComponent<DangerObject>().UIDanger != null){
				_feet.FeetCollider.GetComponent<DangerObject>().UIDanger.hide();
			}
			if(animationSprite.AnimName == "longwalk"){
				_feet.AnimationSprite.AnimName = "longwalkstay";
				// The trigger moves 7 units left of the first child and is re-enabled, so the
				// player's next entry plays longwalkstay. FeetTrigger only disabled it, so it
				// still exists.
				_feet.FeetTrigger.transform.position = new Vector3(_feet.transform.GetChild(0).position.x - 7, _feet.transform.position.y, _feet.transform.position.z);
				_feet.FeetTrigger.collider2D.enabled = true;
			}
		}
	}
}
