using System.Globalization;
using UnityEngine;

/// <summary>
/// The typed commands: keys, the Vertical axis, clicks, waiting, and two views of the state (status, show).
/// Every command that acts runs the frames it needs.
/// </summary>
public static class Commands
{
	public static void Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0)
			return;
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";

		switch (words[0].ToLowerInvariant()) {
		case "w": press(KeyCode.W); break;
		case "d": press(KeyCode.D); break;
		case "s": press(KeyCode.S); break;
		case "q": press(KeyCode.Q); break;
		case "esc": press(KeyCode.Escape); break;
		case "up": hold(1f, arg); break;
		case "down": hold(-1f, arg); break;
		case "wait": EngineHost.Run(seconds(arg)); break;
		case "click":
			if (!EngineHost.Click(arg))
				EngineHost.Output("no active object named " + arg);
			EngineHost.Step();
			break;
		case "status": status(); break;
		case "show": show(); break;
		default:
			EngineHost.Output("unknown command: " + line + " (w d s q esc, up S, down S, click NAME, wait S, status, show)");
			break;
		}
	}

	private static void press(KeyCode key)
	{
		EngineHost.PressKey(key);
		EngineHost.Step();
	}

	private static void hold(float value, string arg)
	{
		EngineHost.SetAxis("Vertical", value);
		EngineHost.Run(seconds(arg));
		EngineHost.SetAxis("Vertical", 0f);
	}

	private static float seconds(string arg)
	{
		float value;
		return float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 1f;
	}

	/// <summary>
	/// One line: time, scene, player state and position, distance, coins, energy, shield, machines.
	/// </summary>
	private static void status()
	{
		string player = "player=none";
		if (GameManager.Player != null) {
			Vector3 pos = GameManager.Player.position;
			player = "player=" + GameManager.Player.GetComponent<RunnerController>().State
				+ " x=" + f(pos.x) + " y=" + f(pos.y);
		}
		GameObject menu = EngineHost.Find("MainMenu");
		if (EngineHost.SceneName == "Main Menu" && menu != null)
			player = "menu=" + menu.GetComponent<MainMenu>().State + " " + player;
		EngineHost.Output("t=" + f(EngineHost.RealTime) + " scene=" + EngineHost.SceneName + " " + player
			+ " distance=" + f(StatePlayer.Distance) + " coins=" + StatePlayer.Coin
			+ " energy=" + f(StatePlayer.CurrentEnergy) + "/" + f(StatePlayer.MaxEnergy)
			+ " shield=" + StatePlayer.CurrentShield + " machines=" + StatePlayer.MachineCount);
	}

	/// <summary>
	/// The text of every active TextMesh, as "object: text".
	/// </summary>
	private static void show()
	{
		foreach (GameObject go in EngineHost.SceneObjects) {
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && go.activeInHierarchy && !string.IsNullOrEmpty(text.text))
				EngineHost.Output(go.name + ": " + text.text.Replace("\n", " / "));
		}
	}

	private static string f(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
