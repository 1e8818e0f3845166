using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The typed commands: keys, the Vertical axis, clicks, waiting, and three views of the state (status, show,
/// sounds).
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
		case "sounds": sounds(); break;
		default:
			EngineHost.Output("unknown command: " + line + " (w d s q esc, up S, down S, click NAME, wait S, status, show, sounds)");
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
	/// One line: time, scene, player state and position, distance, coins, energy, shield, machines, and the main
	/// camera's position, size, viewport rect and aspect.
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
			+ " shield=" + StatePlayer.CurrentShield + " machines=" + StatePlayer.MachineCount + view());
	}

	private static string view()
	{
		Camera cam = Camera.main;
		if (cam == null)
			return "";
		Rect r = cam.rect;
		return " camera=" + f(cam.transform.position.x) + "," + f(cam.transform.position.y) + " size=" + f(cam.orthographicSize)
			+ " rect=(" + f(r.x) + ", " + f(r.y) + ", " + f(r.width) + ", " + f(r.height) + ") aspect=" + f(cam.aspect);
	}

	/// <summary>
	/// The text of every active TextMesh, as "object: text", and every shown danger warning with its position.
	/// </summary>
	private static void show()
	{
		foreach (GameObject go in EngineHost.SceneObjects) {
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && go.activeInHierarchy && !string.IsNullOrEmpty(text.text))
				EngineHost.Output(go.name + ": " + text.text.Replace("\n", " / "));
			if (go.activeInHierarchy && go.GetComponent<DangerUI>() != null)
				EngineHost.Output("DangerUI: warning at " + f(go.transform.position.x) + "," + f(go.transform.position.y));
		}
	}

	/// <summary>
	/// The sounds played since the last `sounds`, as "object: clip", in the order heard (Program hooks it up).
	/// </summary>
	private static readonly List<string> _heard = new List<string>();

	public static void Heard(AudioSource source, AudioClip clip)
	{
		_heard.Add(source.gameObject.name + ": " + (clip != null ? clip.name : "no clip"));
	}

	/// <summary>
	/// One line a source and clip that played since the last `sounds`, as "object: clip xN".
	/// </summary>
	private static void sounds()
	{
		foreach (IGrouping<string, string> played in _heard.GroupBy(heard => heard))
			EngineHost.Output(played.Key + " x" + played.Count());
		_heard.Clear();
	}

	private static string f(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
