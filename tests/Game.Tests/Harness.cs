using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// PlayerData, StatePlayer and the engine stand-in are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, in a folder of its own (the save is written to the working folder),
/// and lets a test step frames, press keys and read what the game printed.
/// </summary>
public static class Harness
{
	public static readonly List<string> Log = new List<string>();

	/// <summary>
	/// A fresh save folder, the per-test basics of the static data, then the host's own boot.
	/// </summary>
	public static void Boot(string scene = "level Transition", bool tutorial = false, int debugBlock = -1, int seed = 1)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		Log.Clear();
		EngineHost.Output = Log.Add;
		PlayerData.TutorialFlag = tutorial;
		PlayerData.EnableSFX = true;
		PlayerData.EnableBGM = true;
		StatePlayer.SelectedLevel = 0;
		StatePlayer.SelectedCharacter = 0;
		StatePlayer.SelectedMuncher = 0;
		StatePlayer.Distance = 0;
		Startup.Boot(seed, scene, debugBlock);
	}

	/// <summary>
	/// Boots a normal level and runs until the countdown has let the runner go.
	/// </summary>
	public static RunnerController StartRun(int debugBlock = -1)
	{
		Boot("Level 1", false, debugBlock);
		Assert.True(WaitFor(() => Runner != null && Runner.State == CharaState.Run, 10f), "the runner never started running");
		return Runner;
	}

	public static RunnerController Runner
	{
		get { return GameManager.Player != null ? GameManager.Player.GetComponent<RunnerController>() : null; }
	}

	/// <summary>
	/// Steps frames until the condition holds (true) or the time is up (false).
	/// </summary>
	public static bool WaitFor(Func<bool> condition, float seconds)
	{
		float end = EngineHost.RealTime + seconds;
		while (!condition()) {
			if (EngineHost.RealTime >= end)
				return false;
			EngineHost.Step();
		}
		return true;
	}

	/// <summary>
	/// A typed host command (w, d, s, esc, click NAME, wait S ...).
	/// </summary>
	public static void Type(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Execute(line);
	}

	/// <summary>
	/// Places a clone of a host prefab (a pickup, a trap) ahead of the runner, as a map block would.
	/// </summary>
	public static GameObject PlaceAhead(string prefab, float dx, float dy = 0.8f)
	{
		Vector3 at = GameManager.Player.position + new Vector3(dx, dy, 0f);
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(EngineHost.Prefab(prefab), at, Quaternion.identity);
		go.SetActive(true);
		return go;
	}
}
