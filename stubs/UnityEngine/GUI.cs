// Stand-in for Unity's engine (plain, not Unity rebuilt): GUI, nothing is drawn.
namespace UnityEngine
{
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
