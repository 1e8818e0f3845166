using System;
using System.Globalization;

/// <summary>
/// Console start of the game: plays the Unity player's part. Options: --seed N, --scene NAME,
/// --debug-block N, --screen WxH. Then one typed command a line from standard input until its end.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		int seed = 0;
		string scene = "level Transition";
		int debugblock = -1;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
			case "--seed": seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
			case "--scene": scene = args[i + 1]; break;
			case "--debug-block": debugblock = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
			case "--screen":
				string[] size = args[i + 1].Split('x');
				UnityEngine.Screen.width = int.Parse(size[0], CultureInfo.InvariantCulture);
				UnityEngine.Screen.height = int.Parse(size[1], CultureInfo.InvariantCulture);
				break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return;
			}
		}

		UnityEngine.EngineHost.SoundPlayed = Commands.Heard;
		Startup.Boot(seed, scene, debugblock);

		string line;
		while ((line = Console.ReadLine()) != null) {
			Commands.Execute(line);
		}
	}
}
