// Stand-in for Unity's engine (plain, not Unity rebuilt): Handheld, no device to vibrate.
namespace UnityEngine
{
	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
