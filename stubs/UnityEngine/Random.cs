// Stand-in for Unity's engine (plain, not Unity rebuilt): random numbers from one seeded System.Random.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random _random = new System.Random(0);

		/// <summary>Reseeds the generator (the host's Reset does this).</summary>
		internal static void InitState(int seed) { _random = new System.Random(seed); }

		/// <summary>A float in min..max.</summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)_random.NextDouble(); }

		/// <summary>An int in min..max-1 (min when max &lt;= min).</summary>
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }

		/// <summary>A point inside the sphere of radius 1.</summary>
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}
	}
}
