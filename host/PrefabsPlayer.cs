using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The runner (P1), its character objects (P2), jetpack (P3), muncher objects (P4) and shield (P5).
/// </summary>
public static partial class Prefabs
{
	static void registerPlayer()
	{
		EngineHost.RegisterPrefab("Player", player);
		for (int i = 0; i < PlayerData.CharacterDatas.Count; i++)
		{
			int id = i;
			EngineHost.RegisterPrefab("Character/" + id, () => character(id));
		}
		for (int i = 0; i < PlayerData.MuncherDatas.Count; i++)
		{
			int id = i;
			EngineHost.RegisterPrefab("Muncher/" + id, () => muncher(id));
		}
		EngineHost.RegisterPrefab("Jetpack", jetpack);
		EngineHost.RegisterPrefab("Shield", () => {
			GameObject go = new GameObject("Shield");
			go.layer = PlayerLayer;
			look(go, "shield");
			go.AddComponent<ShieldBehaviour>();
			return go;
		});
	}

	/// <summary>
	/// The body box stands on y 0.4..2.0 of the runner, so on ground of top y 0 the runner sits at
	/// y -0.4; the GroundD points lie below the ground top. Feet sits 0.59 above the soles, so the ground
	/// check's circle (radius 0.6) reaches just below them and a landing counts at touch-down, not above it.
	/// </summary>
	static GameObject player()
	{
		GameObject go = new GameObject("Player");
		go.tag = "Player";
		go.layer = PlayerLayer;
		go.AddComponent<Rigidbody2D>().gravityScale = 2f;
		Build.Box(go, 0.8f, 1.6f, false).center = new Vector2(0f, 1.2f);
		RunnerController runner = go.AddComponent<RunnerController>();
		CharacterManager manager = go.AddComponent<CharacterManager>();
		SFXManagerPlayer sfx = go.AddComponent<SFXManagerPlayer>();

		runner.GroundDetector = Build.Obj("GroundDetector", go, 0f, 1f).transform;
		Build.Obj("Ray0", runner.GroundDetector.gameObject);
		runner.GroundD = new List<Transform> {
			Build.Obj("GroundD0", go, 0.4f, -0.6f).transform,
			Build.Obj("GroundD1", go, -0.2f, -0.6f).transform
		};
		runner.Feet = Build.Obj("Feet", go, 0f, 0.99f).transform;
		runner.StepParticle = Build.Child<ParticleSystem>(go, "StepParticle").transform;
		runner.LandParticleTemplate = asset("Particle/Land");
		runner.Trail = Build.Child<TrailManager>(go, "Trail");
		runner.Trail.gameObject.AddComponent<ParticleSystem>();
		runner.SFXManager = sfx;
		// thrust has to beat gravity 2 x 9.81 (the field's default 5 cannot lift the runner)
		runner.JetPackPower = 40f;
		// a ground jump, plain or from a dash, lands inside the 1.3 s after which a landing forces a roll (with the
		// field's default 650 a plain jump stays up 1.33 s, so every jump would end in a roll)
		runner.MaxJumpPower = 600f;

		// the muncher follows this point; it stays a direct child of the player
		GameObject target = Build.Obj("MuncherTarget", go, -1.5f, 2f);
		manager.Muncher = Build.Child<MuncherBehaviour>(go, "Muncher");
		manager.Muncher.PlayerPosition = target.transform;
		manager.Muncher.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
		manager.Muncher.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		manager.Splicer = Build.Child<SplicerBehaviour>(go, "Splicer", -1f, 2.5f);
		manager.MuncherRange = Build.Child<CircleCollider2D>(go, "MuncherRange", 0f, 1.2f).transform;
		manager.MuncherRange.GetComponent<CircleCollider2D>().isTrigger = true;
		manager.ShieldTemplate = EngineHost.Prefab<ShieldBehaviour>("Shield");

		GameObject sounds = Build.Obj("SFX", go);
		sfx.JumpSFX = sound(Build.Obj("Jump", sounds), "jump", 0.4f);
		sfx.LandSFX = sound(Build.Obj("Land", sounds), "land", 0.4f);
		sfx.RollSFX = sound(Build.Obj("Roll", sounds), "roll", 0.5f);
		sfx.AirDashSFX = sound(Build.Obj("AirDash", sounds), "airdash", 0.4f);
		sfx.CrashSFX = sound(Build.Obj("Crash", sounds), "crash", 0.8f);
		return go;
	}

	/// <summary>Character i: the runner SCML (objects torso and face on bones body and head) with its step sound and jetpack mount.</summary>
	static GameObject character(int id)
	{
		GameObject go = new GameObject("Chara_" + id);
		go.layer = PlayerLayer;
		skeleton(go, "runner", "idle", new[] { "body", "head" }, new[] { "torso", "face" }, new[] { "runner_body", "runner_head" });
		sound(go, "step", 0.5f);
		JetpackManager jet = go.AddComponent<JetpackManager>();
		jet.JetpackTemplate = EngineHost.Prefab<JetpackBehaviour>("Jetpack");
		jet.JetpackPosition = Build.Obj("JetPos", go, -0.4f, 1.2f).transform;
		go.AddComponent<SelectiveParticleManager>();
		return go;
	}

	/// <summary>Muncher i: the muncher SCML (object mouth on bone jaw) and the legacy Animation of its spawn clips.</summary>
	static GameObject muncher(int id)
	{
		GameObject go = new GameObject("Muncher_" + id);
		go.layer = PlayerLayer;
		skeleton(go, "muncher", "idle", new[] { "jaw" }, new[] { "mouth" }, new[] { "muncher_body" });
		go.AddComponent<Animation>();
		return go;
	}

	static GameObject jetpack()
	{
		GameObject go = new GameObject("Jetpack");
		go.layer = PlayerLayer;
		go.AddComponent<Animator>();
		JetpackBehaviour jet = go.AddComponent<JetpackBehaviour>();
		jet.JetpackRenderer = look(Build.Obj("Renderer", go), "jetpack").transform;
		jet.JetParticle = Build.Child<ParticleSystem>(go, "JetParticle", 0f, -0.5f);
		jet.JetParticle.startSize = 0f;
		return go;
	}

	/// <summary>
	/// An SCMLSprite on root: one transform per SCML bone and object, in the order of the file's
	/// frame 0, each object with its sprite holder as child 0; sprites named as the SCML files.
	/// </summary>
	static SCMLSprite skeleton(GameObject root, string file, string anim, string[] bones, string[] objects, string[] sprites)
	{
		SCMLSprite sprite = root.AddComponent<SCMLSprite>();
		sprite.SCMLSource = scml(file);
		sprite.UnitPixel = 100f;
		sprite.Speed = 1000f;
		sprite.AnimName = anim;
		sprite.SpriteList = new List<Sprite>();
		foreach (string name in sprites)
			sprite.SpriteList.Add(art(name));
		sprite.Bones = new List<Transform>();
		foreach (string name in bones)
			sprite.Bones.Add(Build.Obj(name, root).transform);
		sprite.Objects = new List<Transform>();
		foreach (string name in objects)
		{
			GameObject obj = Build.Obj(name, root);
			obj.layer = root.layer;
			look(Build.Obj("sprite", obj), string.Empty).gameObject.layer = root.layer;
			sprite.Objects.Add(obj.transform);
		}
		return sprite;
	}
}
