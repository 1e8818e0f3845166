// Stand-in for Unity's engine (plain, not Unity rebuilt): Debug, log lines go to EngineHost.Output.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.Output(message == null ? "Null" : message.ToString()); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
