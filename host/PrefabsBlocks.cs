using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Map blocks (P6), warp blocks (P7) and pickups (P8). A block starts at its origin with ground top
/// at y 0 up to its EndPoint; CharacterSpawn (revive point) at x 3 and the streaming SpawnTrigger at
/// x 6 come before any trap. The children of the random and tutorial blocks start inactive:
/// spawnComponents switches them on when the block is streamed in; the start, warp and finish
/// blocks can be laid down without it, so theirs start active.
/// </summary>
public static partial class Prefabs
{
	static void registerBlocks()
	{
		EngineHost.RegisterPrefab("Pickup/Biogel", () => pickup<BiogelPickup>("Biogel", 0.6f));
		EngineHost.RegisterPrefab("Pickup/Energy", () => pickup<EnergyPickup>("Energy", 0.8f));
		EngineHost.RegisterPrefab("Pickup/Egg", () => pickup<MuncherPickup>("Egg", 0.8f));
		EngineHost.RegisterPrefab("Pickup/Shield", () => pickup<ShieldPickup>("Shield", 0.8f));
		EngineHost.RegisterPrefab("Pickup/Jetpack", () => pickup<JetpackPickup>("Jetpack", 0.8f));
		EngineHost.RegisterPrefab("Pickup/Splicer", () => pickup<SplicerPickup>("Splicer", 0.8f));
		EngineHost.RegisterPrefab("Pickup/Greenprint", () => {
			// GreenprintPickup flies its parent into the UI frame
			GameObject root = new GameObject("GreenprintRoot");
			pickup<GreenprintPickup>("Greenprint", 0.8f).transform.parent = root.transform;
			return root;
		});

		EngineHost.RegisterPrefab("Block/Start", blockStart);
		EngineHost.RegisterPrefab("Block/Tutorial", blockTutorial);
		EngineHost.RegisterPrefab("Block/Warp", () => {
			MapBlockManager block = newBlock("Block_Warp", DifficultyType.Easy, 30f);
			ground(block, 0f, 30f);
			coins(block, 10f, 0.8f, 6);
			// active children: when the warp ends past the last block, arrangeblocks lays it
			// down without spawnComponents
			return block.gameObject;
		});
		// one finish block a level, its green hole unlocking the level after it
		for (int i = 0; i < PlayerData.LevelDatas.Count; i++)
		{
			int level = i;
			EngineHost.RegisterPrefab("Block/Finish/" + level, () => blockFinish(level));
		}

		EngineHost.RegisterPrefab("Block/Easy1", blockEasy1);
		EngineHost.RegisterPrefab("Block/Easy2", blockEasy2);
		EngineHost.RegisterPrefab("Block/Medium1", blockMedium1);
		EngineHost.RegisterPrefab("Block/Medium2", blockMedium2);
		EngineHost.RegisterPrefab("Block/Hard1", blockHard1);
		EngineHost.RegisterPrefab("Block/Hard2", blockHard2);

		EngineHost.RegisterPrefab("WarpBlock/0", () => {
			WarpBlockManager block = newWarpBlock("WarpBlock_0", 30f);
			for (int i = 0; i < 10; i++)
				warpCoin(block, 4f + i * 2.5f, 2.5f * (float)System.Math.Sin(i * 0.7f));
			return block.gameObject;
		});
		EngineHost.RegisterPrefab("WarpBlock/1", () => {
			WarpBlockManager block = newWarpBlock("WarpBlock_1", 30f);
			for (int i = 0; i < 6; i++)
			{
				warpCoin(block, 6f + i * 3f, 2f);
				warpCoin(block, 6f + i * 3f, -2f);
			}
			return block.gameObject;
		});
		EngineHost.RegisterPrefab("WarpBlock/Finish", () => {
			WarpBlockManager block = newWarpBlock("WarpBlock_Finish", 20f);
			block.FinishBlock = true;
			for (int i = 0; i < 4; i++)
				warpCoin(block, 4f + i * 2f, 0f);
			return block.gameObject;
		});
	}

	/// <summary>Pickup: behaviour, trigger box and renderer on one object, a second renderer on child 0.</summary>
	static GameObject pickup<T>(string name, float size) where T : Component
	{
		GameObject go = new GameObject(name);
		look(go, name.ToLower());
		Build.Box(go, size, size, true);
		go.AddComponent<T>();
		look(Build.Obj("Glow", go), name.ToLower() + "_glow");
		return go;
	}

	#region map blocks
	static GameObject blockStart()
	{
		MapBlockManager block = newBlock("Block_Start", DifficultyType.Easy, 30f);
		ground(block, 0f, 30f);
		// never streamed in: its children stay active
		return block.gameObject;
	}

	/// <summary>
	/// One prompt a move, in the order jump, air dash (its trigger hangs in the jump's arc), dash,
	/// roll; the jump carries the runner over a pit.
	/// </summary>
	static GameObject blockTutorial()
	{
		MapBlockManager block = newBlock("Block_Tutorial", DifficultyType.Easy, 60f);
		GameObject root = block.gameObject;
		ground(block, 0f, 14f);
		ground(block, 18f, 60f);
		pit(root, 14f, 18f);
		gate<TutorTrigger>(root, "TutorJump", 10f).Command = TutorialCommand.Jump;
		TutorTrigger air = Build.Child<TutorTrigger>(root, "TutorAirDash", 14f, 4f);
		Build.Box(air.gameObject, 1f, 4f, true);
		air.Command = TutorialCommand.AirDash;
		gate<TutorTrigger>(root, "TutorDash", 32f).Command = TutorialCommand.Dash;
		gate<TutorTrigger>(root, "TutorRoll", 46f).Command = TutorialCommand.Roll;
		coins(block, 36f, 0.8f, 5);
		return sleep(block);
	}

	static GameObject blockFinish(int level)
	{
		MapBlockManager block = newBlock("Block_Finish", DifficultyType.Easy, 40f);
		ground(block, 0f, 40f);
		coins(block, 8f, 0.8f, 5);
		// the green hole
		GameObject portal = Build.Obj("Portal", block.gameObject, 22f, 1.5f);
		look(portal, "greenhole");
		portal.AddComponent<Animator>();
		sound(portal, "greenhole", 1.5f);
		Build.Box(portal, 1.5f, 3f, true);
		portal.AddComponent<PortalBehaviour>();
		// Only a level that opens by green hole (Locked) gets its unlocker: the sold and the date-limited ones do not.
		if (level + 1 < PlayerData.LevelDatas.Count && PlayerData.LevelDatas[level + 1].Status == ItemStatus.Locked)
			portal.AddComponent<LevelUnlocker>().LevelID = level + 1;
		// active children, as the warp block's
		return block.gameObject;
	}

	/// <summary>Zoom zone, spikes, mine.</summary>
	static GameObject blockEasy1()
	{
		MapBlockManager block = newBlock("Block_Easy1", DifficultyType.Easy, 40f);
		GameObject root = block.gameObject;
		ground(block, 0f, 40f);
		ZoomTrigger zoom = gate<ZoomTrigger>(root, "ZoomOut", 8f);
		zoom.ZoomValue = 6.5f;
		zoom.Interval = 1f;
		staticTrap(root, 20f);
		mine(root, 34f);
		ZoomTrigger reset = gate<ZoomTrigger>(root, "ZoomReset", 38f);
		reset.ResetZoom = true;
		reset.Interval = 1f;
		coins(block, 10f, 0.8f, 5);
		spawner(block.EnergySpawners, root, 26f);
		spawner(block.ItemSpawners, root, 28f);
		return sleep(block);
	}

	/// <summary>Pit, snowman.</summary>
	static GameObject blockEasy2()
	{
		MapBlockManager block = newBlock("Block_Easy2", DifficultyType.Easy, 40f);
		GameObject root = block.gameObject;
		ground(block, 0f, 16f);
		ground(block, 20f, 40f);
		pit(root, 16f, 20f);
		snowman(root, 32f);
		coins(block, 8f, 0.8f, 4);
		spawner(block.ItemSpawners, root, 26f);
		return sleep(block);
	}

	/// <summary>Anvil with a danger warning, missile with a danger warning, a crate the missile breaks.</summary>
	static GameObject blockMedium1()
	{
		MapBlockManager block = newBlock("Block_Medium1", DifficultyType.Medium, 50f);
		GameObject root = block.gameObject;
		ground(block, 0f, 50f);
		anvil<AnvilColliderD>(root, 10f, 24f);
		missile<MissileBehaviourD>(root, 28f, 62f, 36f);
		crate(root, 38f);
		coins(block, 14f, 0.8f, 4);
		spawner(block.EnergySpawners, root, 46f);
		spawner(block.ItemSpawners, root, 48f);
		return sleep(block);
	}

	/// <summary>Shark, combuster, gun.</summary>
	static GameObject blockMedium2()
	{
		MapBlockManager block = newBlock("Block_Medium2", DifficultyType.Medium, 50f);
		GameObject root = block.gameObject;
		ground(block, 0f, 50f);
		shark(root, 16f);
		combuster(root, 30f);
		gun(root, 42f);
		coins(block, 20f, 0.8f, 4);
		spawner(block.ItemSpawners, root, 46f);
		return sleep(block);
	}

	/// <summary>Drone, missile with a static marker, anvil with a static marker.</summary>
	static GameObject blockHard1()
	{
		MapBlockManager block = newBlock("Block_Hard1", DifficultyType.Hard, 56f);
		GameObject root = block.gameObject;
		ground(block, 0f, 56f);
		drone(root, 16f);
		missile<MissileBehaviourS>(root, 8f, 50f, 20f);
		anvil<AnvilColliderS>(root, 34f, 48f);
		coins(block, 38f, 0.8f, 4);
		spawner(block.EnergySpawners, root, 52f);
		spawner(block.ItemSpawners, root, 54f);
		return sleep(block);
	}

	/// <summary>Pit, giant feet.</summary>
	static GameObject blockHard2()
	{
		MapBlockManager block = newBlock("Block_Hard2", DifficultyType.Hard, 50f);
		GameObject root = block.gameObject;
		ground(block, 0f, 8f);
		ground(block, 12f, 50f);
		pit(root, 8f, 12f);
		feet(root, 34f);
		coins(block, 16f, 0.8f, 3);
		spawner(block.ItemSpawners, root, 44f);
		return sleep(block);
	}
	#endregion

	#region block parts
	static MapBlockManager newBlock(string name, DifficultyType difficulty, float length)
	{
		GameObject root = new GameObject(name);
		MapBlockManager block = root.AddComponent<MapBlockManager>();
		block.Difficulty = difficulty;
		block.EndPoint = Build.Obj("EndPoint", root, length, 0f).transform;
		block.CharacterSpawn = Build.Obj("CharacterSpawn", root, 3f, 0f).transform;
		GameObject triggers = Build.Obj("Triggers", root);
		block.MapTrigger = gate<MapSpawnTrigger>(triggers, "SpawnTrigger", 6f);
		block.CoinTemplate = asset("Pickup/Biogel");
		block.EnergyTemplate = asset("Pickup/Energy");
		block.EggTemplate = asset("Pickup/Egg");
		block.GreenprintTemplate = asset("Pickup/Greenprint");
		block.ShieldTemplate = asset("Pickup/Shield");
		block.JetpackTemplate = asset("Pickup/Jetpack");
		block.SplicerTemplate = asset("Pickup/Splicer");
		block.CoinSpawners = new List<Transform>();
		block.EnergySpawners = new List<Transform>();
		block.ItemSpawners = new List<Transform>();
		Build.Obj("Spawners", root);
		return block;
	}

	/// <summary>Solid ground from x0 to x1, top at y 0.</summary>
	static void ground(MapBlockManager block, float x0, float x1)
	{
		GameObject go = Build.Obj("Ground", block.gameObject, (x0 + x1) / 2f, -5f);
		go.layer = Platform;
		go.tag = "Ground";
		Build.Box(go, x1 - x0, 10f, false);
	}

	static void coins(MapBlockManager block, float x, float y, int count)
	{
		for (int i = 0; i < count; i++)
			spawner(block.CoinSpawners, block.gameObject, x + i * 1.5f, y);
	}

	static void spawner(List<Transform> list, GameObject block, float x, float y = 1f)
	{
		list.Add(Build.Obj("Spawn", block.transform.FindChild("Spawners").gameObject, x, y).transform);
	}

	/// <summary>Children start inactive; spawnComponents activates them one a frame.</summary>
	static GameObject sleep(MapBlockManager block)
	{
		for (int i = 0; i < block.transform.childCount; i++)
			block.transform.GetChild(i).gameObject.SetActive(false);
		return block.gameObject;
	}

	static WarpBlockManager newWarpBlock(string name, float length)
	{
		GameObject root = new GameObject(name);
		WarpBlockManager block = root.AddComponent<WarpBlockManager>();
		// the runner passing it asks for the next warp block
		Build.Box(root, 1f, 40f, true).center = new Vector2(1f, 0f);
		block.EndPoint = Build.Obj("EndPoint", root, length, 0f).transform;
		return block;
	}

	static void warpCoin(WarpBlockManager block, float x, float y)
	{
		GameObject coin = pickup<BiogelPickup>("Biogel", 0.6f);
		coin.transform.parent = block.transform;
		coin.transform.localPosition = new Vector3(x, y, 0f);
		coin.SetActive(false);
	}
	#endregion
}
