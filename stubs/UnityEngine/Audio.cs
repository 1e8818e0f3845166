// Stand-in for Unity's engine (plain, not Unity rebuilt): audio holders that record what is played, no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		private readonly float _length;

		public AudioClip(string name, float length) { this.name = name; _length = length; }

		/// <summary>Seconds.</summary>
		public float length { get { return _length; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		private bool _playing;
		private int _playcount;

		public bool isPlaying { get { return _playing; } }
		/// <summary>How many times Play or PlayOneShot was called (stand-in, for the host and tests).</summary>
		public int playCount { get { return _playcount; } }

		public void Play() { _playing = true; _playcount++; EngineHost.SoundPlayed(this, clip); }
		public void Pause() { _playing = false; }
		public void Stop() { _playing = false; }
		public void PlayOneShot(AudioClip clip) { _playcount++; EngineHost.SoundPlayed(this, clip); }
	}
}
