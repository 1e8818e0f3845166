using UnityEngine;
using Xunit;

/// <summary>
/// The run jobs of PLAN section 6 (1-14): each started as the host starts it, then the rules they rest on.
/// </summary>
public class RunJobTests : System.IDisposable
{
	// every job runs without an exception caught by the engine
	public void Dispose()
	{
		Assert.DoesNotContain(Harness.Log, line => line.Contains("Exception"));
	}

	// map blocks for Harness.StartRun (Prefabs.RandomBlocks)
	const int Easy1 = 0, Easy2 = 1, Medium1 = 2, Medium2 = 3, Hard1 = 4, Hard2 = 5;

	static CharacterManager Chara
	{
		get { return GameManager.Player.GetComponent<CharacterManager>(); }
	}

	static GameFrame HUD
	{
		get { return GameManager.UICamera.UIFrame; }
	}

	/// <summary>Boots a level and waits until the runner stands idle on the start block, the countdown running.</summary>
	static RunnerController Landed(int block)
	{
		Harness.Boot("Level 1", false, block);
		Assert.True(Harness.WaitFor(() => Harness.Runner != null && Harness.Runner.State == CharaState.Idle, 3f));
		return Harness.Runner;
	}

	static bool RunTo(float x)
	{
		return Harness.WaitFor(() => GameManager.Player.position.x > x, 10f);
	}

	static string Hud(Component part)
	{
		return part.GetComponent<Animator>().GetState(0);
	}

	#region 2 transition
	// J5: the transition screen shows a tip, then loads the selected level 2 s later
	[Fact]
	public void TransitionShowsTipThenLoadsSelectedLevel()
	{
		Harness.Boot();
		StatePlayer.SelectedLevel = 1;
		Harness.Type("wait 1.9");
		Assert.Equal("level Transition", EngineHost.SceneName);
		Assert.False(string.IsNullOrEmpty(EngineHost.Find("TipText").GetComponent<TextMesh>().text));
		Harness.Type("wait 0.2");
		Assert.Equal(PlayerData.LevelDatas[1].LevelName, EngineHost.SceneName);
	}
	#endregion

	#region 3 level start
	// J6: the level builds the map, beams the runner in idle, counts down 3.5 s, then runs with the HUD
	[Fact]
	public void LevelBuildsMapBeamsInAndCountsDown()
	{
		Harness.Boot("Level 1");
		Harness.Type("wait 0.1");
		MapSpawnManager map = GameManager.MapManager;
		Assert.Equal("Block_Start(Clone)", map.MapBlocks[0].name);
		Assert.Equal("Block_Finish(Clone)", map.MapBlocks[map.MapBlocks.Count - 1].name);
		Assert.True(map.MapBlocks[map.MapBlocks.Count - 2].EndPoint.position.x >= 2100f);
		Assert.True(HUD.CountDown.gameObject.activeSelf);
		Harness.Type("wait 3");
		Assert.Equal(CharaState.Idle, Harness.Runner.State);
		Assert.Equal(9217, GameManager.GameCamera.camera.cullingMask);
		Assert.Equal(0f, StatePlayer.Distance);
		Harness.Type("wait 1");
		Assert.Equal(CharaState.Run, Harness.Runner.State);
		Assert.True(HUD.Score.gameObject.activeSelf && HUD.PauseButton.gameObject.activeSelf);
		Harness.Type("wait 1");
		Assert.True(StatePlayer.Distance > 5f);
		Assert.InRange(GameManager.GameCamera.transform.position.x - GameManager.Player.position.x, 3f, 6f);
	}

	// J7: a level entered with distance left (through a portal) spawns in the portal and runs without a countdown
	[Fact]
	public void PortalEntryRunsOnWithoutCountdown()
	{
		Harness.Boot("level Transition");
		StatePlayer.Distance = 100f;
		Harness.Type("wait 2.1");
		Assert.Equal("Level 1", EngineHost.SceneName);
		Assert.True(Harness.WaitFor(() => Harness.Runner != null && Harness.Runner.State == CharaState.Run, 3f));
		Assert.NotNull(EngineHost.Find("SpawnPortal(Clone)"));
		Assert.False(HUD.CountDown.gameObject.activeSelf);
		Assert.True(HUD.Score.gameObject.activeSelf);
		Harness.Type("wait 2.6");
		Assert.True(StatePlayer.Distance > 120f);
		Assert.Null(EngineHost.Find("SpawnPortal(Clone)"));
	}
	#endregion

	#region 4 run controls
	// J8: W jumps, D dashes, S rolls, D in the air air-dashes; each counts, and a landing is on the ground
	[Fact]
	public void KeysJumpDashRollAndAirDash()
	{
		PlayerData.JumpCount = PlayerData.DashCount = PlayerData.RollCount = PlayerData.AirdashCount = 0;
		RunnerController runner = Harness.StartRun(Easy1);
		Rigidbody2D body = runner.rigidbody2D;

		Harness.Type("w", "wait 0.2");
		Assert.True(runner.transform.position.y > 1f);
		Assert.Equal(CharaState.StartJump, runner.State);
		Harness.Type("wait 0.05", "d", "wait 0.05");
		Assert.Equal(CharaState.AirDash, runner.State);
		Assert.Equal(0f, body.gravityScale);
		// lands running (under 1.3 s in the air), on the ground and not above it
		Assert.True(Harness.WaitFor(() => runner.State == CharaState.Run, 3f));
		Assert.InRange(runner.transform.position.y, -0.42f, -0.38f);

		Harness.Type("d", "wait 0.05");
		Assert.Equal(CharaState.Dash, runner.State);
		Assert.True(body.velocity.x > StatePlayer.CharacterSpeed + 1f);
		Assert.True(Harness.WaitFor(() => runner.State == CharaState.Run, 1f));

		Harness.Type("s", "wait 0.05");
		Assert.Equal(CharaState.Roll, runner.State);
		Assert.Equal(0.8f, runner.GetComponent<BoxCollider2D>().size.y);
		Assert.True(Harness.WaitFor(() => runner.State == CharaState.Run, 2f));
		Assert.Equal(1.6f, runner.GetComponent<BoxCollider2D>().size.y);

		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { PlayerData.JumpCount, PlayerData.AirdashCount, PlayerData.DashCount, PlayerData.RollCount });
	}
	#endregion

	#region 5 camera
	// J9: the camera eases after the runner at its offset, and a trap hit shakes it off that path
	[Fact]
	public void CameraFollowsAndShakesOnHit()
	{
		RunnerController runner = Harness.StartRun(Medium2);
		GameCamera cam = GameManager.GameCamera;
		Vector2 last = followOffset(cam), offset = followOffset(cam);
		float calm = 0f;
		for (; runner.State != CharaState.Die; offset = followOffset(cam)) {
			Assert.True(EngineHost.RealTime < 20f, "no hit");
			calm = Mathf.Max(calm, (offset - last).magnitude);
			last = offset;
		}
		Assert.True(calm < 0.01f, "followed off its offset by " + calm);
		Assert.True((cam.DefaultOffset * cam.DefaultOrthoValue - last).magnitude < 0.01f);
		// the hit's frame and the next ones
		float shake = 0f;
		for (int i = 0; i < 10; i++, offset = followOffset(cam)) {
			shake = Mathf.Max(shake, (offset - last).magnitude);
			last = offset;
		}
		Assert.True(shake > 0.1f, "no shake");
	}

	/// <summary>One frame: the offset from the runner that the camera's lerp toward it implies.</summary>
	static Vector2 followOffset(GameCamera cam)
	{
		Vector3 from = cam.transform.position;
		EngineHost.Step();
		Vector3 to = cam.transform.position;
		float t = cam.Speed * Time.deltaTime;
		return new Vector2((to.x - from.x) / t + from.x - cam.Follow.position.x, (to.y - from.y) / t + from.y - cam.Follow.position.y);
	}

	// J9: a zoom zone zooms the camera with its map cameras and frames; the reset zone zooms back
	[Fact]
	public void ZoomZoneZoomsAndResets()
	{
		Harness.StartRun(Easy1);
		// traps pass by (Easy1 has no pit)
		StatePlayer.IsInvulnerable = true;
		GameCamera cam = GameManager.GameCamera;
		// ZoomOut at x 38 zooms to 6.5 over 1 s, ZoomReset at x 68 back to 5
		Assert.True(Harness.WaitFor(() => cam.camera.orthographicSize == 6.5f, 6f), "no zoom");
		Assert.InRange(GameManager.Player.position.x, 45f, 48f);
		Assert.Equal(6.5f * 3.8f, cam.MapCam.BackgroundCamera.fieldOfView, 3);
		Assert.Equal(13f, cam.UIFrame.transform.localScale.y, 3);
		Assert.Equal(12f * 6.5f / 5f, cam.BGFrame.transform.localScale.y, 3);
		Assert.True(Harness.WaitFor(() => cam.camera.orthographicSize == 5f, 5f), "no zoom back");
		Assert.InRange(GameManager.Player.position.x, 75f, 78f);
		Assert.Equal(12f, cam.BGFrame.transform.localScale.y, 3);
	}

	// J10: the aspect cameras letterbox a 4:3 screen and pillarbox a 20:9 one (at full height) to 16:9, and the
	// frames on the game and UI cameras fit the 16:9 view
	[Theory]
	[InlineData(1280, 960, 0f, 0.125f, 1f, 0.75f)]
	[InlineData(2400, 1080, 0.1f, 0f, 0.8f, 1f)]
	public void AspectCamerasLetterbox(int width, int height, float x, float y, float w, float h)
	{
		Screen.width = width;
		Screen.height = height;
		try {
			Harness.Boot("Level 1");
			foreach (Camera cam in new[] { GameManager.GameCamera.camera, GameManager.UICamera.camera }) {
				Assert.Equal(x, cam.rect.x, 3);
				Assert.Equal(y, cam.rect.y, 3);
				Assert.Equal(w, cam.rect.width, 3);
				Assert.Equal(h, cam.rect.height, 3);
				Assert.Equal(16f / 9f, cam.aspect, 3);
			}
			Assert.Equal(10f * 16f / 9f, GameManager.GameCamera.UIFrame.transform.localScale.x, 2);
			Assert.Equal(10f * 16f / 9f, GameManager.UICamera.UIFrame.transform.localScale.x, 2);
		}
		finally {
			Screen.width = 1280;
			Screen.height = 720;
		}
	}
	#endregion

	#region 6 map streaming
	// J11: passing a block's trigger spawns the components of a block ahead and destroys a block behind
	[Fact]
	public void MapStreamsBlocksAheadAndDropsPassedOnes()
	{
		Harness.StartRun(Easy1);
		// traps pass by (Easy1 has no pit)
		StatePlayer.IsInvulnerable = true;
		MapSpawnManager map = GameManager.MapManager;
		MapBlockManager start = map.MapBlocks[0], third = map.MapBlocks[3];
		Assert.True(map.MapBlocks[2].SpawnFlag);
		Assert.False(third.SpawnFlag || third.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Harness.WaitFor(() => third.transform.GetChild(0).gameObject.activeSelf, 6f), "the block ahead never spawned");
		Assert.True(Harness.WaitFor(() => start == null, 10f), "the passed block was never dropped");
		Assert.Equal(1, map.MapBlocks[0].ID);
	}

	// J11: an item roll that the runner's state blocks (an egg while munching) spawns nothing, not the next item
	[Fact]
	public void BlockedItemRollSpawnsNothing()
	{
		StatValue[] items = { StatePlayer.EggProb, StatePlayer.GreenprintProb, StatePlayer.ShieldProb, StatePlayer.JetpackProb, StatePlayer.SplicerProb };
		float[] weights = { 9f, 0f, 0f, 0f, 0f };
		float[] before = new float[items.Length];
		for (int i = 0; i < items.Length; i++) {
			before[i] = items[i].BaseValue;
			items[i].BaseValue = weights[i];
		}
		try {
			Harness.StartRun(Easy1);
			StatePlayer.IsInvulnerable = true;
			StatePlayer.IsMunching = true;
			MapBlockManager third = GameManager.MapManager.MapBlocks[3];
			Assert.True(Harness.WaitFor(() => third.SpawnFlag, 6f));
			Harness.Type("wait 1");
			foreach (GameObject go in EngineHost.SceneObjects) {
				Assert.Null(go.GetComponent<GreenprintPickup>());
				Assert.Null(go.GetComponent<ShieldPickup>());
			}
		}
		finally {
			for (int i = 0; i < items.Length; i++)
				items[i].BaseValue = before[i];
		}
	}
	#endregion

	#region 7 biogel
	// J12: the runner collects a biogel coin: one coin, the biogel sound, the coin gone
	[Fact]
	public void RunnerCollectsBiogel()
	{
		Harness.StartRun(Easy1);
		AudioSource sound = GameManager.GameCamera.GetComponent<GameSoundManager>().BioSound;
		int played = sound.playCount;
		GameObject coin = Harness.PlaceAhead("Pickup/Biogel", 2f);
		Harness.Type("wait 0.5");
		Assert.Equal(1, StatePlayer.Coin);
		Assert.Equal(played + 1, sound.playCount);
		Assert.True(coin == null);
	}
	#endregion

	#region 8 supercharge
	// J13: a full energy bar supercharges: a faster run with the trail that smashes traps, then 2 s of invulnerability
	[Fact]
	public void FullEnergySuperchargesThenInvulnerable()
	{
		RunnerController runner = Harness.StartRun(Easy1);
		GameObject spikes = GameManager.MapManager.MapBlocks[1].transform.FindChild("Spikes").gameObject;
		int drinks = (int)System.Math.Ceiling(StatePlayer.MaxEnergy / StatePlayer.EnergyAmount.Value);
		for (int i = 0; i < drinks; i++)
			Harness.PlaceAhead("Pickup/Energy", 2f + i * 0.5f);
		Assert.True(Harness.WaitFor(() => StatePlayer.IsEnergyBoosted, 5f), "no supercharge");
		Assert.True(Harness.WaitFor(() => runner.Trail.particleSystem.isPlaying, 2f), "the boost never started");
		Harness.Type("wait 0.1");
		Assert.True(runner.rigidbody2D.velocity.x > StatePlayer.CharacterSpeed + 3f);
		GameCamera cam = GameManager.GameCamera;
		Assert.True(Harness.WaitFor(() => cam.camera.orthographicSize == cam.SuperchageOrthoValue, 1f), "no supercharge zoom");
		Assert.True(Harness.WaitFor(() => !StatePlayer.IsEnergyBoosted, StatePlayer.EnergyInterval.Value + 1f));
		Assert.False(spikes.activeSelf);
		Assert.True(StatePlayer.IsInvulnerable);
		Assert.False(runner.Trail.particleSystem.isPlaying);
		Harness.Type("wait 2.2");
		Assert.False(StatePlayer.IsInvulnerable);
		Assert.True(StatePlayer.Enable);
	}
	#endregion

	#region 9 shield
	// J14: the shield pickup shields the runner; each trap hit takes one point instead of the life, the last one the shield
	[Fact]
	public void ShieldAbsorbsOneHitAPoint()
	{
		RunnerController runner = Harness.StartRun(Easy1);
		StatePlayer.MaxShield.Boost = 2f - StatePlayer.MaxShield.BaseValue;
		Assert.True(RunTo(42f));
		Harness.PlaceAhead("Pickup/Shield", 2f);
		Harness.Type("wait 0.3");
		Assert.Equal(2, StatePlayer.CurrentShield);
		Assert.Equal(GameManager.Player, Chara.Shield.transform.parent);
		// spikes at x 50, mine at x 64
		Assert.True(RunTo(52f));
		Assert.Equal(1, StatePlayer.CurrentShield);
		Assert.True(Chara.Shield != null);
		Assert.True(RunTo(66f));
		Assert.Equal(0, StatePlayer.CurrentShield);
		Assert.True(Chara.Shield == null);
		Assert.True(StatePlayer.Enable);
		Assert.NotEqual(CharaState.Die, runner.State);
	}

	// J14: when the shield times out it flashes, the runner is invulnerable through the flash, then not
	[Fact]
	public void ShieldTimesOutWithFlash()
	{
		Landed(Easy1);
		Harness.PlaceAhead("Pickup/Shield", 0f);
		Harness.Type("wait 0.1");
		ShieldBehaviour shield = Chara.Shield;
		Assert.True(shield != null);
		Harness.Type("wait " + StatePlayer.ShieldInterval.Value);
		Assert.Equal(0, StatePlayer.CurrentShield);
		Assert.True(StatePlayer.IsInvulnerable);
		Assert.True(shield != null);
		Assert.True(Harness.WaitFor(() => shield == null, 3f));
		Assert.False(StatePlayer.IsInvulnerable);
	}
	#endregion

	#region 10 muncher
	// J15: the egg deploys the muncher, which follows and vacuums coins out of the runner's reach, then leaves
	[Fact]
	public void MuncherFollowsAndVacuumsCoins()
	{
		Landed(Easy1);
		// traps pass by (Easy1 has no pit)
		StatePlayer.IsInvulnerable = true;
		Harness.PlaceAhead("Pickup/Egg", 0f);
		Harness.Type("wait 0.1");
		Assert.True(StatePlayer.IsMunching);
		MuncherBehaviour muncher = Chara.Muncher;
		Assert.True(muncher.gameObject.activeSelf);
		Assert.Null(muncher.transform.parent);
		Harness.PlaceAhead("Pickup/Biogel", 1f, 4f);
		Harness.Type("wait 0.2");
		Assert.Equal(1, StatePlayer.Coin);
		Assert.True(RunTo(20f));
		Assert.True((muncher.transform.position - muncher.PlayerPosition.position).magnitude < 2f);
		Assert.True(Harness.WaitFor(() => !StatePlayer.IsMunching, StatePlayer.MunchInterval.Value));
		Assert.True(Harness.WaitFor(() => !muncher.gameObject.activeSelf, 1f));
		Assert.True(StatePlayer.Enable);
	}
	#endregion

	#region 11 jetpack
	// J16: the jetpack lifts the runner while Vertical is held, under its ceiling, then turns off
	[Fact]
	public void JetpackFliesWhileHeldThenEnds()
	{
		RunnerController runner = Harness.StartRun(Easy1);
		// traps pass by (Easy1 has no pit): this test is about the flight
		StatePlayer.IsInvulnerable = true;
		Harness.PlaceAhead("Pickup/Jetpack", 2f);
		Assert.True(Harness.WaitFor(() => StatePlayer.JetpackFlag, 3f), "the jetpack never started");
		Harness.Type("up 2");
		Assert.Equal(CharaState.Jetpack, runner.State);
		Assert.InRange(GameManager.Player.position.y, 3f, runner.JetpackLimit + 0.1f);
		Harness.Type("wait 1.5");
		Assert.True(GameManager.Player.position.y < 0f);
		Assert.True(Harness.WaitFor(() => !StatePlayer.JetpackFlag, StatePlayer.JetpackInterval.Value + 3f));
		Harness.Type("up 0.5");
		Assert.True(GameManager.Player.position.y < 0f);
		Assert.True(StatePlayer.Enable);
	}
	#endregion

	#region 12 splicer
	// J17: the splicer follows the runner and doubles each coin, then leaves
	[Fact]
	public void SplicerDoublesCoins()
	{
		Landed(Easy1);
		// traps pass by (Easy1 has no pit)
		StatePlayer.IsInvulnerable = true;
		Harness.PlaceAhead("Pickup/Splicer", 0f);
		Harness.Type("wait 0.1");
		Assert.True(StatePlayer.SplicerFlag);
		SplicerBehaviour splicer = Chara.Splicer;
		Assert.True(splicer.gameObject.activeSelf);
		Harness.PlaceAhead("Pickup/Biogel", 0f);
		Harness.Type("wait 0.1");
		Assert.Equal(2, StatePlayer.Coin);
		Assert.True(RunTo(20f));
		Assert.True((splicer.transform.position - GameManager.Player.position - splicer.Offset).magnitude < 2f);
		Assert.True(Harness.WaitFor(() => !StatePlayer.SplicerFlag, StatePlayer.SplicerInterval.Value));
		Assert.False(splicer.gameObject.activeSelf);
		Assert.True(StatePlayer.Enable);
	}
	#endregion

	#region 13 warp zone
	// J18: four greenprints open the warp zone; its finish block brings the runner back to the map
	[Fact]
	public void FourGreenprintsWarpAndBack()
	{
		RunnerController runner = Harness.StartRun(Easy1);
		Harness.PlaceAhead("Pickup/Shield", 1f);
		Harness.Type("wait 0.2");
		Assert.True(StatePlayer.CurrentShield > 0);
		for (int i = 0; i < 4; i++)
			Harness.PlaceAhead("Pickup/Greenprint", 2f + i);
		Assert.True(Harness.WaitFor(() => runner.State == CharaState.WarpZone, 6f), "no warp zone");
		Assert.Equal(4, StatePlayer.MachineCount);
		// the warp takes every power-up away
		Assert.Equal(0, StatePlayer.CurrentShield);
		Assert.True(Chara.Shield == null);
		Assert.Equal(1 | 1 << 13, GameManager.GameCamera.camera.cullingMask);
		// the warp blocks stream in as the runner passes them, and the passed ones go
		var blocks = GameManager.WarpManager.WarpBlocks;
		WarpBlockManager first = blocks[0], last = blocks[blocks.Count - 2];
		Assert.False(last.transform.FindChild("Biogel").gameObject.activeSelf);
		Assert.True(Harness.WaitFor(() => first == null, 20f), "the passed warp blocks stay");
		Assert.True(Harness.WaitFor(() => last.transform.FindChild("Biogel").gameObject.activeSelf, 20f), "the last warp block never spawned");
		Assert.Equal(4, StatePlayer.MachineCount);
		Assert.True(Harness.WaitFor(() => StatePlayer.MachineCount == 0, 30f), "the warp zone never ended");
		Assert.True(Harness.WaitFor(() => runner.State == CharaState.Run, 10f), "the runner never ran on");
		Assert.True(StatePlayer.Enable);
		Assert.False(StatePlayer.IsInvulnerable);
		Assert.Empty(GameManager.WarpManager.WarpBlocks);
	}
	#endregion

	#region 14 traps and death
	// J19: a trap (the spikes) kills where it stands: die state, HUD hidden, a death counted, then the revive menu
	[Fact]
	public void TrapKillsAndOpensReviveMenu()
	{
		PlayerData.DeathCount = 0;
		PlayerData.DNACount = 1;
		RunnerController runner = Harness.StartRun(Easy1);
		Assert.True(Harness.WaitFor(() => runner.State == CharaState.Die, 8f), "the spikes never hit");
		Assert.InRange(GameManager.Player.position.x, 48.5f, 50f);
		Assert.StartsWith("kill_", runner.AnimationSprite.AnimName);
		Assert.False(StatePlayer.Enable);
		Assert.Equal("hide", Hud(HUD.Score));
		Assert.Equal("hide", Hud(HUD.PauseButton));
		Assert.Equal(1, PlayerData.DeathCount);
		Harness.Type("wait 1.1");
		Assert.True(HUD.ReviveMenu.gameObject.activeSelf);
	}

	// J19: each of the other trap kinds kills the runner where it meets it (x: the trap's place; off: the
	// block's earlier hazards, switched off so that the runner meets this one first; jump: over the pit)
	[Theory]
	[InlineData(Easy1, 64f, "Spikes")]	// mine
	[InlineData(Easy2, 62f, "", 44.5f)]	// snowman
	[InlineData(Medium1, 54f, "")]	// falling anvil
	[InlineData(Medium2, 46f, "")]	// shark
	[InlineData(Medium2, 60f, "Shark")]	// combuster
	[InlineData(Hard1, 56f, "Drone")]	// missile flying at the runner
	[InlineData(Hard1, 45f, "MissileRig")]	// drone laser, fired as the runner meets its trigger, swept back at head height
	[InlineData(Hard2, 64f, "", 36.5f)]	// giant feet
	public void TrapKindsKillAtTheTrap(int block, float x, string off, float jump = 0f)
	{
		RunnerController runner = Harness.StartRun(block);
		if (off != "")
			GameManager.MapManager.MapBlocks[1].transform.FindChild(off).gameObject.SetActive(false);
		if (jump > 0f)
		{
			Assert.True(RunTo(jump));
			Harness.Type("w");
		}
		Assert.True(Harness.WaitFor(() => runner.State == CharaState.Die, 10f), "no hit");
		Assert.InRange(GameManager.Player.position.x, x - 1.5f, x);
		Assert.StartsWith("kill_", runner.AnimationSprite.AnimName);
	}

	// J19: a missile shown before its launch does the runner no harm when touched
	[Fact]
	public void UnlaunchedMissileIsHarmless()
	{
		RunnerController runner = Harness.StartRun(Hard1);
		Transform rig = GameManager.MapManager.MapBlocks[1].transform.FindChild("MissileRig");
		rig.FindChild("MissileTrigger").gameObject.SetActive(false);
		Transform missile = rig.FindChild("Missile");
		missile.gameObject.SetActive(true);
		missile.position = new Vector3(GameManager.Player.position.x + 3f, missile.position.y, missile.position.z);
		Harness.Type("wait 0.6");
		Assert.True(GameManager.Player.position.x > missile.position.x);
		Assert.NotEqual(CharaState.Die, runner.State);
	}

	// J19: the runner's own move decides the drone: a roll timed under its sweeping laser passes it until it leaves
	[Fact]
	public void DroneLaserIsPassedByARoll()
	{
		RunnerController runner = Harness.StartRun(Hard1);
		Transform block = GameManager.MapManager.MapBlocks[1].transform;
		block.FindChild("MissileRig").gameObject.SetActive(false);
		GameObject drone = block.FindChild("Drone").gameObject;
		Assert.True(RunTo(41.5f));
		Harness.Type("s");
		Assert.True(Harness.WaitFor(() => drone == null, 4f), "the drone never left");
		Assert.NotEqual(CharaState.Die, runner.State);
	}
	#endregion
}
