// Stand-in for Unity's engine (plain, not Unity rebuilt): the screen size, settable by the host.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}
}
