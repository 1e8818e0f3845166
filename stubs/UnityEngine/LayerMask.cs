// Stand-in for Unity's engine (plain, not Unity rebuilt): layer names to layer numbers.
namespace UnityEngine
{
	public static class LayerMask
	{
		/// <summary>The index of name in EngineHost.LayerNames, or -1.</summary>
		public static int NameToLayer(string name)
		{
			string[] names = EngineHost.LayerNames;
			for (int i = 0; i < names.Length; i++) if (names[i] == name) return i;
			return -1;
		}
	}
}
