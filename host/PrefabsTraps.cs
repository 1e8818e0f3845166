using UnityEngine;

/// <summary>
/// Traps (P9) placed in the map blocks, particles (P10) and danger markers (P13, P14). Triggers
/// that start a trap stand over the run path some units before it, so the runner meets them first.
/// </summary>
public static partial class Prefabs
{
	static void registerTraps()
	{
		EngineHost.RegisterPrefab("Particle/Land", () => particle("LandParticle", false));
		EngineHost.RegisterPrefab("Particle/Smash", () => particle("SmashParticle", true));
		EngineHost.RegisterPrefab("Particle/Meat", () => particle("MeatParticle", true));
		EngineHost.RegisterPrefab("Particle/Explosion", () => {
			// the blast smashes crates and anvils it reaches
			GameObject go = particle("Explosion", true);
			go.tag = "Destructor";
			Build.Box(go, 2f, 2f, true);
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			return go;
		});
		EngineHost.RegisterPrefab("DangerUI", () => {
			GameObject go = new GameObject("DangerUI");
			go.layer = UI;
			look(go, "danger");
			sound(go, "alarm", 1f);
			go.AddComponent<DangerUI>();
			GameObject pointer = Build.Obj("pointer", go);
			pointer.layer = UI;
			look(pointer, "danger_pointer");
			return go;
		});
		EngineHost.RegisterPrefab("DangerMarker", () => {
			GameObject go = new GameObject("DangerMarker");
			look(go, "danger_marker");
			return go;
		});
	}

	static GameObject particle(string name, bool sfx)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<ParticleDestroyer>().DestroyTime = 1f;
		if (sfx)
		{
			sound(go, name, 0.6f);
			go.AddComponent<SFXManagerParticle>();
		}
		return go;
	}

	static DangerUI dangerUI()
	{
		return EngineHost.Prefab<DangerUI>("DangerUI");
	}

	/// <summary>A solid piece on the ground layer, top at y.</summary>
	static GameObject floor(GameObject parent, string name, float x, float y, float width)
	{
		GameObject go = Build.Obj(name, parent, x, y - 0.25f);
		go.layer = Platform;
		go.tag = "Ground";
		Build.Box(go, width, 0.5f, false);
		return go;
	}

	#region traps
	static void staticTrap(GameObject block, float x)
	{
		StaticTrapTrigger trap = Build.Child<StaticTrapTrigger>(block, "Spikes", x, 0.5f);
		look(trap.gameObject, "spikes");
		Build.Box(trap.gameObject, 1f, 1f, true);
		trap.TripLimit = Build.Obj("TripLimit", trap.gameObject, 0f, -0.3f).transform;
		trap.ParticleTemplate = asset("Particle/Smash");
		trap.DeactivateCollider = true;
	}

	static void mine(GameObject block, float x)
	{
		MineTrigger mine = Build.Child<MineTrigger>(block, "Mine", x, 0.25f);
		look(mine.gameObject, "mine");
		Build.Box(mine.gameObject, 0.8f, 0.5f, true);
		mine.ParticleTemplate = asset("Particle/Explosion");
	}

	/// <summary>A gap in the ground from x0 to x1: its far wall crashes the runner, its bottom is the death fall.</summary>
	static void pit(GameObject block, float x0, float x1)
	{
		GameObject bottom = Build.Obj("PitBottom", block, (x0 + x1) / 2f, -8f);
		Build.Box(bottom, x1 - x0, 1f, false);
		bottom.AddComponent<CliffBehaviour>();
		GameObject edge = Build.Obj("PitEdge", block, x1 - 0.15f, -4.3f);
		Build.Box(edge, 0.3f, 7.4f, false);
		edge.AddComponent<CliffEdgeBehaviour>();
	}

	static void snowman(GameObject block, float x)
	{
		GameObject go = Build.Obj("Snowman", block, x, 1f);
		look(go, "snowman");
		go.AddComponent<Animator>();
		Build.Box(go, 1f, 2f, true);
		SnowmanBehaviour snowman = go.AddComponent<SnowmanBehaviour>();
		snowman.ParticleTemplate = asset("Particle/Smash");
		snowman.PopPoint = Build.Obj("PopPoint", go, 0f, 0.5f).transform;
	}

	/// <summary>An anvil hanging high over x (inactive until its trigger drops it), with a warning: a DangerUI (D) or a static marker (S).</summary>
	static void anvil<T>(GameObject block, float xTrigger, float x) where T : AnvilCollider
	{
		GameObject rig = Build.Obj("AnvilRig", block);
		AnvilTrigger trigger = gate<AnvilTrigger>(rig, "AnvilTrigger", xTrigger);
		GameObject go = Build.Obj("Anvil", rig, x, 9f);
		look(go, "anvil");
		go.AddComponent<Rigidbody2D>();
		Build.Box(go, 1f, 1f, false);
		T anvil = go.AddComponent<T>();
		anvil.ParticleTemplate = asset("Particle/Smash");
		anvil.LandParticleTemplate = asset("Particle/Land");
		AnvilColliderS marked = anvil as AnvilColliderS;
		if (marked != null)
		{
			sound(go, "anvil", 0.5f);
			marked.DangerPosition = Build.Obj("DangerPos", rig, x, 3f).transform;
			marked.DangerTemplate = asset("DangerMarker");
		}
		else
			go.AddComponent<DangerObject>().DangerTemplate = dangerUI();
		trigger.Anvil = anvil;
		go.SetActive(false);
	}

	/// <summary>A missile waiting at x (inactive until its trigger launches it) that flies at runner height to xDestination.</summary>
	static void missile<T>(GameObject block, float xTrigger, float x, float xDestination) where T : MissileBehaviour
	{
		GameObject rig = Build.Obj("MissileRig", block);
		MissileTrigger trigger = gate<MissileTrigger>(rig, "MissileTrigger", xTrigger);
		GameObject go = Build.Obj("Missile", rig, x, 0.8f);
		Build.Child<ParticleSystem>(go, "Trail");
		look(go, "missile");
		Build.Box(go, 1f, 0.5f, true);
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		T missile = go.AddComponent<T>();
		missile.Destination = Build.Obj("Destination", rig, xDestination, 0.8f).transform;
		Build.Box(missile.Destination.gameObject, 0.5f, 0.5f, true);
		missile.ExplosionTemplate = asset("Particle/Explosion");
		MissileBehaviourS marked = missile as MissileBehaviourS;
		if (marked != null)
		{
			marked.DangerTemplate = asset("DangerMarker");
			marked.DangerPosition = Build.Obj("DangerPos", rig, xDestination, 3f).transform;
		}
		else
			go.AddComponent<DangerObject>().DangerTemplate = dangerUI();
		trigger.Missile = missile;
		go.SetActive(false);
	}

	/// <summary>A crate that a missile or a blast breaks.</summary>
	static void crate(GameObject block, float x)
	{
		GameObject go = Build.Obj("Crate", block, x, 0.8f);
		look(go, "crate");
		Build.Box(go, 1f, 1f, true);
		DestructableObject crate = go.AddComponent<DestructableObject>();
		crate.ObjectToDestroy = go;
		crate.ParticleTemplate = asset("Particle/Smash");
	}

	/// <summary>
	/// A drone hovering at x that follows the camera once fired. Its laser rests in the drone until the clip sweeps
	/// it back past the runner at head height (y 1 to 1.4 over the ground): a roll under it or a jump over it passes.
	/// </summary>
	static void drone(GameObject block, float x)
	{
		GameObject go = Build.Obj("Drone", block, x, 7f);
		go.AddComponent<Animator>();
		DroneBehaviour drone = go.AddComponent<DroneBehaviour>();
		drone.DroneRenderer = look(Build.Obj("Renderer", go), "drone").transform;
		Build.Box(Build.Child<DroneTrigger>(go, "DroneTrigger", -10f, -2f).gameObject, 1f, 10f, true);
		DroneLaserClip clip = Build.Child<DroneLaserClip>(go, "Laser");
		Build.Box(clip.gameObject, 1f, 0.4f, true);
		clip.gameObject.AddComponent<DroneLaser>();
		clip.From = new Vector3(6f, -5.8f, 0f);
		clip.To = new Vector3(-10f, -5.8f, 0f);
		clip.Length = 2f;
	}

	/// <summary>A shark whose fin sticks out of the ground at x; the head waits below for its pop-out clip.</summary>
	static void shark(GameObject block, float x)
	{
		GameObject go = Build.Obj("Shark", block, x, 0f);
		SharkBehaviour shark = go.AddComponent<SharkBehaviour>();
		shark.Animator = go.AddComponent<Animator>();
		shark.ParticleTemplate = asset("Particle/Smash");
		GameObject body = Build.Obj("Body", go);
		shark.SharkFin = Build.Child<SharkCollider>(body, "Fin", 0f, 0.5f).transform;
		look(shark.SharkFin.gameObject, "shark_fin");
		Build.Box(shark.SharkFin.gameObject, 0.8f, 1f, true);
		shark.SharkHead = Build.Child<SharkCollider>(body, "Head", 1.5f, -1.5f).transform;
		look(shark.SharkHead.gameObject, "shark_head");
		Build.Box(shark.SharkHead.gameObject, 1.5f, 1f, true);
		Build.Box(Build.Child<SharkTrigger>(body, "SharkTrigger", -8f, 5f).gameObject, 1f, 10f, true);
		shark.DangerObj = Build.Obj("Warning", go, 0f, 2.5f).transform;
		look(shark.DangerObj.gameObject, "shark_warning");
	}

	/// <summary>A combuster at x whose flame must be jumped; its trigger starts the burn clip.</summary>
	static void combuster(GameObject block, float x)
	{
		GameObject rig = Build.Obj("CombusterRig", block);
		CombusterTrigger trigger = gate<CombusterTrigger>(rig, "CombusterTrigger", x - 8f);
		GameObject body = Build.Obj("Body", rig, x, 0.5f);
		look(body, "combuster");
		body.AddComponent<Animation>();
		Build.Box(body, 1.2f, 1f, true);
		CombusterBody combuster = body.AddComponent<CombusterBody>();
		combuster.CombusterParticle = asset("Particle/Smash");
		combuster.CombusterFloor = floor(rig, "Floor", x, 0f, 2f).transform;
		Build.Box(Build.Child<CombusterCollider>(body, "Damage", 0f, 1f).gameObject, 1f, 1.5f, true);
		sound(Build.Child<TrapAudio>(body, "Sound").gameObject, "combuster", 1f);
		trigger.CombusterBody = body.transform;
	}

	/// <summary>A gun on its own ground piece at x, fired by the trigger before it.</summary>
	static void gun(GameObject block, float x)
	{
		GameObject rig = Build.Obj("GunRig", block);
		GameObject go = Build.Obj("Gun", rig, x, 0.75f);
		look(go, "gun");
		go.AddComponent<Animator>();
		Build.Box(go, 1f, 1.5f, true);
		GunBehaviour gun = go.AddComponent<GunBehaviour>();
		gun.DestroyParticle = asset("Particle/Smash");
		gun.Ground = floor(rig, "GunGround", x, 0f, 2f).transform;
		Build.Box(Build.Child<GunTrigger>(go, "GunTrigger", -10f, 4.25f).gameObject, 1f, 10f, true);
		sound(Build.Obj("SFX", go), "gun", 0.5f).gameObject.AddComponent<SFXManagerTrap>();
	}

	/// <summary>
	/// A giant foot over x: the SCMLSprite's bone giantfeet_01 carries the sole (FeetCollider, its
	/// child 0, so a grandchild of the sprite), the solid body and the dust probe; stay stomps it
	/// down and leaves it standing, to be jumped.
	/// </summary>
	static void feet(GameObject block, float x)
	{
		GameObject go = Build.Obj("Feet", block, x, 0f);
		SCMLSprite sprite = skeleton(go, "giantfeet", "stay", new[] { "giantfeet_01" }, new[] { "foot" }, new[] { "giantfeet_01" });
		FeetBehaviour feet = go.AddComponent<FeetBehaviour>();
		GameObject bone = sprite.Bones[0].gameObject;

		GameObject sole = Build.Obj("Sole", bone);
		look(sole, "giantfeet_sole");
		Build.Box(sole, 2f, 0.5f, true).center = new Vector2(0f, 0.25f);
		feet.FeetCollider = sole.AddComponent<FeetCollider>();
		feet.FeetCollider.TrippedLimit = Build.Obj("TrippedLimit", sole).transform;
		feet.FeetCollider.MeatParticleTemplate = asset("Particle/Meat");
		feet.FeetCollider.BoneSprite = art("giantfeet_bone");
		sole.AddComponent<DangerObject>().DangerTemplate = dangerUI();

		GameObject body = Build.Obj("Body", bone);
		Build.Box(body, 2f, 2f, false).center = new Vector2(0f, 1.5f);
		feet.FeetBody = body.AddComponent<FeetBody>();
		feet.FeetBody.ParticleTemplate = asset("Particle/Smash");

		GameObject dust = Build.Obj("Dust", bone, 0f, 0.2f);
		sound(dust, "stomp", 0.8f);
		feet.FeetParticleCollider = dust.AddComponent<FeetParticleCollider>();
		feet.FeetParticleCollider.LandParticleTemplate = asset("Particle/Land");
		Build.Obj("End", dust, 0f, -0.5f);
		dust.SetActive(false);

		feet.FeetTrigger = gate<FeetTrigger>(go, "FeetTrigger", -12f);
		feet.FeetTrigger.Feet = feet;
		gate<FeetDangerTrigger>(go, "Warn", -22f).FeetSprite = feet;
	}
	#endregion
}
