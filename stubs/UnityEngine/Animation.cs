// Stand-in for Unity's engine (plain, not Unity rebuilt): a legacy Animation that records what is played, no clips.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private bool _playing;
		private string _played;

		public bool isPlaying { get { return _playing; } }
		/// <summary>The clip name of the last Play, "" for the default clip (stand-in, for the host and tests).</summary>
		public string played { get { return _played; } }

		public bool Play() { return Play(""); }
		public bool Play(string animation) { _played = animation; _playing = true; return true; }
		public void Stop() { _playing = false; }
	}
}
