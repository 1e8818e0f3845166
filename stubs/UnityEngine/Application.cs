// Stand-in for Unity's engine (plain, not Unity rebuilt): Application (level loading, data folder, platform).
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		private static string _persistentDataPath;

		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { EngineHost._pendingLevel = name; }

		/// <summary>Settable; by default a folder under the system temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (_persistentDataPath == null)
				{
					_persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent-data");
					Directory.CreateDirectory(_persistentDataPath);
				}
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}
}
