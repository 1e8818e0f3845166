/*
 * Shared fields for missile types: target, explosion, flight speed, and how long the collider
 * stays after impact. Subclasses override launch.
 */
using UnityEngine;

public class MissileBehaviour : MonoBehaviour {
	public Transform Destination;
	public Transform ExplosionTemplate;
	public float Speed = 12;
	public float ColliderTime = 0.3f;


	public virtual void launch(){

	}
}
