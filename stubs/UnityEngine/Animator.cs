// Stand-in for Unity's engine (plain, not Unity rebuilt): an Animator that records the state played per layer, no clips.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		private Dictionary<int, string> _states = new Dictionary<int, string>();

		public void Play(string stateName) { Play(stateName, 0); }
		public void Play(string stateName, int layer) { _states[layer] = stateName; }

		public void SetTrigger(string name) { }

		/// <summary>The state last played on that layer, or null (stand-in, for the host and tests).</summary>
		public string GetState(int layer)
		{
			string state;
			return _states.TryGetValue(layer, out state) ? state : null;
		}
	}
}
