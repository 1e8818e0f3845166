using UnityEngine;

/// <summary>
/// Stand-in for the drone's animation clip, which the engine stand-in does not play: once DroneBehaviour.fire
/// turns the drone's Animator on, the laser sweeps once from From to To (local to the drone) in Length seconds.
/// </summary>
public class DroneLaserClip : MonoBehaviour
{
	public Vector3 From;
	public Vector3 To;
	public float Length = 1f;

	private Animator _animator;
	private float _time;

	private void Awake()
	{
		_animator = transform.parent.GetComponent<Animator>();
	}

	private void Update()
	{
		if (!_animator.enabled)
			return;
		_time += Time.deltaTime;
		transform.localPosition = Vector3.Lerp(From, To, _time / Length);
	}
}
