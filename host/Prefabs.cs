using UnityEngine;

/// <summary>
/// The prefabs of the game, built in code because no editor-made prefab exists. Register() hands
/// every builder to the engine host under the path the code and the scenes load it by; the
/// builders themselves sit in PrefabsPlayer (runner, character, muncher), PrefabsBlocks (map and
/// warp blocks, pickups) and PrefabsTraps (traps, particles, danger markers).
/// </summary>
public static partial class Prefabs
{
	/// <summary>Random map blocks: two Easy, two Medium and two Hard.</summary>
	public static string[] RandomBlocks = { "Block/Easy1", "Block/Easy2", "Block/Medium1", "Block/Medium2", "Block/Hard1", "Block/Hard2" };
	public static string[] WarpBlocks = { "WarpBlock/0", "WarpBlock/1" };
	public static string[] Props = { "Prop/0", "Prop/1" };

	// layer numbers of the host's layer table
	const int UI = 5;
	const int Platform = 8;
	const int PlayerLayer = 10;

	public static void Register()
	{
		registerPlayer();
		registerBlocks();
		registerTraps();

		EngineHost.RegisterPrefab("Beam", () => {
			GameObject go = new GameObject("Beam");
			look(go, "beam");
			go.AddComponent<Animator>();
			return go;
		});
		EngineHost.RegisterPrefab("SpawnPortal", () => {
			// no PortalBehaviour here: the player beams in inside it
			GameObject go = new GameObject("SpawnPortal");
			look(go, "portal");
			go.AddComponent<Animator>();
			sound(go, "portal", 1.5f);
			return go;
		});
		EngineHost.RegisterPrefab("ButtonFX", () => {
			GameObject go = new GameObject("ButtonFX");
			go.layer = UI;
			look(go, "button_tap");
			go.AddComponent<Animator>();
			go.AddComponent<ButtonFX>();
			return go;
		});
		for (int i = 0; i < Props.Length; i++)
		{
			string name = "prop_" + i;
			EngineHost.RegisterPrefab(Props[i], () => prop(name));
		}

		// AnimationSprite builds its skeleton from these two
		EngineHost.RegisterPrefab("Animation Sprites/DefaultData/bone", () => new GameObject("bone"));
		EngineHost.RegisterPrefab("Animation Sprites/DefaultData/sprite_object", () => {
			GameObject go = new GameObject("sprite_object");
			look(Build.Obj("sprite", go), string.Empty);
			return go;
		});
	}

	static GameObject prop(string name)
	{
		GameObject go = new GameObject(name);
		look(go, name);
		PropBehaviour2 prop = go.AddComponent<PropBehaviour2>();
		prop.MinSpeed = 1f;
		prop.MaxSpeed = 3f;
		prop.MaxStartRotation = 360f;
		prop.MinRotation = -20f;
		prop.MaxRotation = 20f;
		prop.LeftSpawnProb = 3;
		return go;
	}

	#region helpers
	/// <summary>Blank placeholder art under a name (SCMLSprite matches sprites to SCML files by name).</summary>
	static Sprite art(string name)
	{
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}

	static SpriteRenderer look(GameObject go, string sprite)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = art(sprite);
		return renderer;
	}

	static AudioSource sound(GameObject go, string clip, float length)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, length);
		return source;
	}

	static Transform asset(string path)
	{
		return EngineHost.Prefab(path).transform;
	}

	static TextAsset scml(string name)
	{
		return (TextAsset)Resources.Load("SCML/" + name, typeof(TextAsset));
	}

	/// <summary>A trigger box standing over the run path from the ground up, met by any runner passing x.</summary>
	static T gate<T>(GameObject parent, string name, float x) where T : Component
	{
		T gate = Build.Child<T>(parent, name, x, 5f);
		Build.Box(gate.gameObject, 1f, 10f, true);
		return gate;
	}
	#endregion
}
