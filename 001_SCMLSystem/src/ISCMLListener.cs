/*
 * Same callback shape as the AnimationSprite listener, but it passes the ended SCMLSprite.
 */
using UnityEngine;

public interface ISCMLListener
{
	void onAnimationEnd(SCMLSprite animationSprite);
}
