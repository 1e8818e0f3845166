// Stand-in for Unity's engine (plain, not Unity rebuilt): frame and fixed-step time, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal static double _time;
		internal static float _deltaTime = 1f / 60f;
		internal static bool _inFixed;

		internal static float fixedDeltaTime { get { return 0.02f; } }

		/// <summary>Scaled seconds since the start of the run.</summary>
		internal static float time { get { return (float)_time; } }

		/// <summary>1/60 s scaled by timeScale; fixedDeltaTime inside the fixed step.</summary>
		public static float deltaTime { get { return _inFixed ? fixedDeltaTime : _deltaTime; } }

		public static float timeScale = 1f;
	}
}
