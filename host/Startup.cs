using UnityEngine;

/// <summary>
/// Boots the engine stand-in the way the Unity player would: layers, platform, the save, the scenes and
/// prefabs built in code, then the first scene.
/// </summary>
public static class Startup
{
	/// <summary>
	/// The game's own block test (MapSpawnManager.DebugMode/DebugID); the level builder copies these onto
	/// the MapSpawnManager it creates.
	/// </summary>
	public static bool DebugMode;
	public static int DebugID;

	public static void Boot(int seed, string scene, int debugBlock)
	{
		EngineHost.Reset(seed);

		string[] layers = new string[32];
		for (int i = 0; i < layers.Length; i++)
			layers[i] = "";
		layers[0] = "Default";
		layers[5] = "MyUI";
		layers[8] = "Platform";
		layers[10] = "Player";
		layers[13] = "Always";
		EngineHost.LayerNames = layers;
		Application.platform = RuntimePlatform.LinuxPlayer;

		XMLManager.readData();
		XMLManager.backupData();
		// What the menu's Play does before a run: the selected character's skills apply from the first run.
		StatePlayer.restart();

		Scenes.Register();
		Prefabs.Register();

		DebugMode = debugBlock >= 0;
		DebugID = debugBlock;

		EngineHost.LoadScene(scene);
	}
}
