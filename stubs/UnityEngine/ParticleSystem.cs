// Stand-in for Unity's engine (plain, not Unity rebuilt): a particle system holding its values, no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float gravityModifier;
		private bool _playing;

		public bool isPlaying { get { return _playing; } }

		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
	}
}
