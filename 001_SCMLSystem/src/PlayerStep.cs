/*
 * Holds a footstep AudioClip set in the Inspector, with no behaviour.
 */
using UnityEngine;

public class PlayerStep : MonoBehaviour {

	public AudioClip StepSFX;
}
