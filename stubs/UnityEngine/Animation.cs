// Stand-in for Unity's engine (plain, not Unity rebuilt): a legacy Animation with no clips, whose Play shows nothing.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play() { return Play(""); }
		public bool Play(string animation) { return true; }
		public void Stop() { }
	}
}
