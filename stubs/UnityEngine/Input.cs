// Stand-in for Unity's engine (plain, not Unity rebuilt): keys, axes and touches as the host feeds them (EngineHost).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, D, Q, S, W }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _up = new HashSet<KeyCode>();
		internal static Dictionary<string, float> _axes = new Dictionary<string, float>();
		internal static Touch[] _touches = new Touch[0];

		internal static void clear()
		{
			_pressed.Clear();
			_down.Clear();
			_up.Clear();
			_axes.Clear();
			_touches = new Touch[0];
		}

		/// <summary>Keys pressed since the last frame are down in this one; last frame's are up.</summary>
		internal static void beginFrame()
		{
			_up = _down;
			_down = _pressed;
			_pressed = new HashSet<KeyCode>();
		}

		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			return _axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static int touchCount { get { return _touches.Length; } }

		public static Touch GetTouch(int index) { return _touches[index]; }
	}
}
