// Stand-in for Unity's engine (plain, not Unity rebuilt): Application (level loading, data folder, platform).
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { EngineHost._pendingLevel = name; }

		/// <summary>A folder under the system temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), "persistent-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}
}
