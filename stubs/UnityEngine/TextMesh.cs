// Stand-in for Unity's engine (plain, not Unity rebuilt): a text mesh holding its text.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
