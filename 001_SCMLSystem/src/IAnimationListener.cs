/*
 * Callback contract whose implementers receive the AnimationSprite whose animation has ended.
 */
using UnityEngine;

public interface IAnimationListener
{
	void onAnimationEnd(AnimationSprite animationSprite);
}
