using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LanreRa;
using SCMLSystem;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on (PLAN section 7): achievements, daily challenges, the game-over count,
/// power-up tables, the save and its branches, daily items and products, SCML parsing.
/// </summary>
public class RuleTests
{
	#region HELPERS :
	/// <summary>A save folder of its own (the save goes to the working folder on a desktop).</summary>
	static void freshFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	/// <summary>Catalogue statuses as "chars munchers levels", one letter an entry: L locked, B unbought, U unlocked.</summary>
	static string statuses()
	{
		Func<ItemStatus, char> c = s => s == ItemStatus.Locked ? 'L' : s == ItemStatus.Unbought ? 'B' : 'U';
		return string.Concat(PlayerData.CharacterDatas.Select(d => c(d.Status))) + " "
			+ string.Concat(PlayerData.MuncherDatas.Select(d => c(d.Status))) + " "
			+ string.Concat(PlayerData.LevelDatas.Select(d => c(d.Status)));
	}

	static void setStatuses(string all)
	{
		string[] p = all.Split(' ');
		Func<char, ItemStatus> s = c => c == 'L' ? ItemStatus.Locked : c == 'B' ? ItemStatus.Unbought : ItemStatus.Unlocked;
		for (int i = 0; i < p[0].Length; i++)
			PlayerData.CharacterDatas[i].Status = s(p[0][i]);
		for (int i = 0; i < p[1].Length; i++)
			PlayerData.MuncherDatas[i].Status = s(p[1][i]);
		for (int i = 0; i < p[2].Length; i++)
			PlayerData.LevelDatas[i].Status = s(p[2][i]);
	}

	static PowerUpLevel[] tracks()
	{
		return new PowerUpLevel[] { PlayerData.EnergyIntLevel, PlayerData.EnergyAmtLevel, PlayerData.ShieldIntLevel,
			PlayerData.ShieldAmtLevel, PlayerData.MunchIntLevel, PlayerData.WarpDisLevel, PlayerData.JetIntLevel,
			PlayerData.SplicerIntLevel };
	}

	static void setCounter(string counter, int value)
	{
		switch (counter) {
		case "distance": PlayerData.DistanceRecord = value; break;
		case "level": PlayerData.CurrentLevel = value; break;
		case "jump": PlayerData.JumpCount = value; break;
		case "dash": PlayerData.DashCount = value; break;
		case "airdash": PlayerData.AirdashCount = value; break;
		case "roll": PlayerData.RollCount = value; break;
		case "muncher": PlayerData.MuncherCount = value; break;
		case "shield": PlayerData.ShieldCount = value; break;
		case "power": PlayerData.PowerCount = value; break;
		case "warp": PlayerData.WarpCount = value; break;
		case "jetpack": PlayerData.JetpackCount = value; break;
		case "splicer": PlayerData.SplicerCount = value; break;
		case "death": PlayerData.DeathCount = value; break;
		case "revive": PlayerData.ReviveCount = value; break;
		case "coin": PlayerData.CoinSpent = 0; PlayerData.CoinCount = value; break;
		// what is left plus what was spent
		case "total": PlayerData.CoinCount = value / 2; PlayerData.CoinSpent = value - value / 2; break;
		case "spent": PlayerData.CoinCount = 0; PlayerData.CoinSpent = value; break;
		case "daily": PlayerData.DailyCompleteCount = value; break;
		case "ghrecord": PlayerData.GreenHoleRecord = value; break;
		case "ghcount": PlayerData.GreenHoleCount = value; break;
		}
	}
	#endregion

	#region ACHIEVEMENTS :
	// J27: at the indices the game names, each tier counts its own counter inclusively and tiers ascend
	[Theory]
	[InlineData("distance", 0, 1, 2)]
	[InlineData("level", 3, 4, 5, 6)]
	[InlineData("jump", 11, 12, 45, 54, 55)]
	[InlineData("dash", 13, 14, 46, 56, 57)]
	[InlineData("airdash", 15, 16, 47, 58, 59)]
	[InlineData("roll", 60, 61, 62, 63, 64)]
	[InlineData("muncher", 7, 48)]
	[InlineData("shield", 8, 49)]
	[InlineData("power", 9, 50)]
	[InlineData("warp", 10, 51)]
	[InlineData("jetpack", 40, 52)]
	[InlineData("splicer", 41, 53)]
	[InlineData("death", 27)]
	[InlineData("revive", 23, 24)]
	[InlineData("coin", 17, 18, 19)]
	[InlineData("spent", 20, 21)]
	[InlineData("total", 22)]
	[InlineData("daily", 31, 32)]
	[InlineData("ghrecord", 37, 38)]
	[InlineData("ghcount", 39)]
	public void AchievementTiersAscendAtTheirIndices(string counter, params int[] tiers)
	{
		int prev = 0;
		for (int k = 0; k < tiers.Length; k++) {
			AchievementReq req = PlayerData.Achievements[tiers[k]].Requirement;
			Assert.True(req.Amount > prev, counter + " tier " + tiers[k] + " does not ascend");
			prev = req.Amount;
			setCounter(counter, req.Amount - 1);
			Assert.False(req.check(), counter + " tier " + tiers[k] + " met below its amount");
			if (k > 0)
				Assert.True(PlayerData.Achievements[tiers[k - 1]].Requirement.check());
			setCounter(counter, req.Amount);
			Assert.True(req.check(), counter + " tier " + tiers[k] + " not met at its amount");
		}
		setCounter(counter, counter == "level" ? 1 : 0);
	}

	// J27: maps 34-36, 43-44 follow their own level's CompleteFlag; 33, 65, 66 count only Unlocked entries; 25, 26 maxed power-ups
	[Fact]
	public void CatalogueRequirements()
	{
		int[] maps = { 34, 35, 36, 43, 44 };
		bool[] flags = PlayerData.LevelDatas.Select(d => d.CompleteFlag).ToArray();
		string before = statuses();
		try {
			for (int level = 0; level < maps.Length; level++) {
				for (int i = 0; i < PlayerData.LevelDatas.Count; i++)
					PlayerData.LevelDatas[i].CompleteFlag = i == level;
				for (int m = 0; m < maps.Length; m++)
					Assert.Equal(m == level, PlayerData.Achievements[maps[m]].Requirement.check());
			}

			setStatuses("UUBL UB UUBLB");
			Assert.False(PlayerData.Achievements[65].Requirement.check());
			Assert.False(PlayerData.Achievements[66].Requirement.check());
			Assert.False(PlayerData.Achievements[33].Requirement.check());
			setStatuses("UUUL UU UUULB");
			Assert.True(PlayerData.Achievements[65].Requirement.check());
			Assert.True(PlayerData.Achievements[66].Requirement.check());
			Assert.True(PlayerData.Achievements[33].Requirement.check());

			PowerUpLevel[] all = tracks();
			foreach (PowerUpLevel t in all)
				t.setLevel(1);
			Assert.False(PlayerData.Achievements[25].Requirement.check());
			foreach (PowerUpLevel t in all)
				t.setLevel(t.MaxLevel);
			Assert.True(PlayerData.Achievements[26].Requirement.check());
			all[5].setLevel(all[5].MaxLevel - 1);
			Assert.False(PlayerData.Achievements[26].Requirement.check());
			Assert.True(PlayerData.Achievements[25].Requirement.check());
		}
		finally {
			foreach (PowerUpLevel t in tracks())
				t.setLevel(1);
			for (int i = 0; i < flags.Length; i++)
				PlayerData.LevelDatas[i].CompleteFlag = flags[i];
			setStatuses(before);
		}
	}

	// J27: a status only moves up (Hidden, Locked, New, Completed); updateStatus gives New once met, never past Completed; 42 counts only Completed
	[Fact]
	public void AchievementStatusOnlyMovesUp()
	{
		PlayerData.JumpCount = 4;
		Achievement a = new Achievement(99, AchievementType.Platformer, "t", AchievementStatus.Locked) { Requirement = new JumpCountReq(5) };
		a.updateStatus();
		Assert.Equal(AchievementStatus.Locked, a.Status);
		PlayerData.JumpCount = 5;
		a.updateStatus();
		Assert.Equal(AchievementStatus.New, a.Status);
		a.Status = AchievementStatus.Locked;
		Assert.Equal(AchievementStatus.New, a.Status);
		a.Status = AchievementStatus.Completed;
		a.updateStatus();
		Assert.Equal(AchievementStatus.Completed, a.Status);
		PlayerData.RateFlag = true;
		Achievement hidden = new Achievement(98, AchievementType.Challenge, "h", AchievementStatus.Hidden) { Requirement = new RateReq() };
		hidden.updateStatus();
		Assert.Equal(AchievementStatus.New, hidden.Status);
		PlayerData.RateFlag = false;
		PlayerData.JumpCount = 0;

		// ChallengeCountReq (42, 30 achievements): fresh copies so the statuses can be set from Locked
		List<Achievement> saved = PlayerData.Achievements.ToList();
		try {
			for (int i = 0; i < saved.Count; i++) {
				Achievement s = saved[i];
				PlayerData.Achievements[i] = new Achievement(s.ID, s.AchievementType, s.Name, AchievementStatus.Locked) { Requirement = s.Requirement, Reward = s.Reward };
			}
			AchievementReq req = PlayerData.Achievements[42].Requirement;
			for (int i = 0; i < req.Amount - 1; i++)
				PlayerData.Achievements[i].Status = AchievementStatus.Completed;
			PlayerData.Achievements[req.Amount - 1].Status = AchievementStatus.New;
			Assert.False(req.check());
			PlayerData.Achievements[req.Amount].Status = AchievementStatus.Completed;
			Assert.True(req.check());
		}
		finally {
			for (int i = 0; i < saved.Count; i++)
				PlayerData.Achievements[i] = saved[i];
		}
	}
	#endregion

	#region DAILY CHALLENGE :
	// J28: progress counts only while Uncompleted, stops at MaxValue with New; the reward pays once, from New only
	[Theory]
	[InlineData(9)]
	[InlineData(1)]
	public void DailyChallengeProgressCapAndReward(int id)
	{
		DailyChallenge c = PlayerData.generateDailyChallenge(id, 0);
		int coins = c.RwrdType == RewardType.Biogel ? c.RwrdAmount : 0;
		int dna = c.RwrdType == RewardType.DNA ? c.RwrdAmount : 0;
		PlayerData.CoinCount = 0;
		PlayerData.DNACount = 0;
		c.getReward();
		Assert.Equal(0, PlayerData.CoinCount + PlayerData.DNACount);
		c.addValue(c.MaxValue - 1);
		Assert.Equal(DailyChallengeStatus.Uncompleted, c.Status);
		c.addValue(5);
		Assert.Equal(c.MaxValue, c.CurrentValue);
		Assert.Equal(DailyChallengeStatus.New, c.Status);
		c.getReward();
		c.getReward();
		Assert.Equal(DailyChallengeStatus.Completed, c.Status);
		Assert.Equal(coins, PlayerData.CoinCount);
		Assert.Equal(dna, PlayerData.DNACount);
		Assert.True(coins + dna > 0);
	}

	// J28, J1: the ids 0..34 (readData rolls Random.Next(0,35)) give all types between them; -1 picks an unlocked id
	[Fact]
	public void DailyChallengeIdsAndModifier()
	{
		string before = statuses();
		try {
			List<DailyChallenge> all = Enumerable.Range(0, 35).Select(i => PlayerData.generateDailyChallenge(i, 1)).ToList();
			Assert.Equal(Enum.GetValues(typeof(DailyChallengeType)).Length, all.Select(c => c.ChallengeType).Distinct().Count());
			Assert.Equal(DailyChallengeType.MapLevel, all[24].ChallengeType);
			Assert.Equal(DailyChallengeType.CharacterID, all[25].ChallengeType);
			Assert.Equal(DailyChallengeType.MuncherID, all[26].ChallengeType);

			setStatuses("LUBL BU LBULB");
			for (int n = 0; n < 20; n++) {
				Assert.Equal(2, PlayerData.generateDailyChallenge(24, -1).Modifier);
				Assert.Equal(1, PlayerData.generateDailyChallenge(25, -1).Modifier);
				Assert.Equal(1, PlayerData.generateDailyChallenge(26, -1).Modifier);
			}
			Assert.Equal(3, PlayerData.generateDailyChallenge(25, 3).Modifier);
			Assert.Equal(0, PlayerData.generateDailyChallenge(9, 3).Modifier);
		}
		finally {
			setStatuses(before);
		}
	}
	#endregion

	#region GAME OVER COUNT :
	// J23: the game-over count adds the run to the level bar (a level and a DNA per cap reached, none past LevelCap), coins plus the
	// BiogelBooster bonus, the run's own record and the LevelUp challenge (once, also after restart or main menu); a click on
	// the TouchPanel skips to the same end
	[Theory]
	[InlineData(false, 0, 1, 400, 1200, 100, 50, 3, 150)]
	[InlineData(true, 0, 1, 400, 1200, 100, 50, 3, 150)]
	[InlineData(true, 0, 1, 400, 1100, 100, 50, 3, 150)]	// the skip lands exactly on the level-3 cap
	[InlineData(false, 1, 2, 600, 300, 0, 300, 2, 360)]
	[InlineData(true, 1, 2, 600, 300, 0, 300, 2, 360)]
	[InlineData(false, 0, 50, 612600, 30000, 0, 0, 50, 0)]
	[InlineData(true, 0, 50, 612600, 30000, 0, 0, 50, 0)]
	public void GameOverCountsLevelsCoinsAndRecord(bool skip, int character, int level, float distance, float run, int coins, int runCoins, int endLevel, int endCoins)
	{
		PlayerData.DistanceRecord = 500;
		Harness.StartRun();
		StatePlayer.Enable = false;
		PlayerData.CurrentLevel = level;
		PlayerData.CurrentDistance = distance;
		PlayerData.CoinCount = coins;
		PlayerData.DNACount = 0;
		PlayerData.DailyChallenge = PlayerData.generateDailyChallenge(8, 0);
		StatePlayer.SelectedCharacter = character;
		StatePlayer.Distance = run;
		StatePlayer.Coin = runCoins;
		StatePlayer.GreenHoleCount = 0;

		// as CharacterManager.showReviveMenu after the last life: no DNA, so on to the game-over screen
		GameFrame frame = GameManager.UICamera.UIFrame;
		frame.ReviveMenu.gameObject.SetActive(true);
		frame.ReviveMenu.show();
		if (skip) {
			Harness.Type("wait 0.7", "click TouchPanel");
		}
		Assert.True(Harness.WaitFor(() => frame.GameoverMenu.Finished, 30f), "the game-over count never finished");
		StatePlayer.SelectedCharacter = 0;

		Assert.Equal(endLevel, PlayerData.CurrentLevel);
		Assert.Equal(distance + run, PlayerData.CurrentDistance);
		Assert.Equal(endCoins, PlayerData.CoinCount);
		Assert.Equal(endLevel - level, PlayerData.DNACount);
		Assert.Equal(Math.Max(500f, run), PlayerData.DistanceRecord);
		Assert.Equal(endLevel - level, PlayerData.DailyChallenge.CurrentValue);
		// leaving checks the challenges again: the levels are not counted twice
		Harness.Type("click " + (skip ? "MainMenuButton" : "RestartButton"));
		Assert.True(Harness.WaitFor(() => EngineHost.SceneName != "Level 1", 3f));
		Assert.Equal(endLevel - level, PlayerData.DailyChallenge.CurrentValue);
		Assert.DoesNotContain(Harness.Log, l => l.Contains("Exception"));
		PlayerData.CurrentLevel = 1;
		PlayerData.CurrentDistance = 0;
	}
	#endregion

	#region POWER-UP LEVELS :
	// Lab tables: setLevel clamps to 1..MaxLevel, writes its stat's BaseValue, and NextCoin prices every level but the top
	[Theory]
	[InlineData(0, 5, 6f, 14f)]
	[InlineData(1, 4, 4.6f, 10f)]
	[InlineData(2, 5, 6f, 14f)]
	[InlineData(3, 3, 1f, 3f)]
	[InlineData(4, 5, 6f, 14f)]
	[InlineData(5, 6, 6f, 16f)]
	[InlineData(6, 5, 6f, 14f)]
	[InlineData(7, 5, 6f, 14f)]
	public void PowerUpLevelsClampAndPrice(int track, int max, float first, float top)
	{
		PowerUpLevel t = tracks()[track];
		StatValue stat = new StatValue[] { StatePlayer.EnergyInterval, StatePlayer.EnergyAmount, StatePlayer.ShieldInterval,
			StatePlayer.MaxShield, StatePlayer.MunchInterval, StatePlayer.WarpDistance, StatePlayer.JetpackInterval,
			StatePlayer.SplicerInterval }[track];
		Assert.Equal(max, t.MaxLevel);
		t.setLevel(max + 3);
		Assert.Equal(max, t.CurrentLevel);
		Assert.Equal(top, stat.BaseValue);
		Assert.Equal(999999, t.NextCoin);
		t.setLevel(max - 1);
		Assert.True(t.NextCoin < 999999);
		Assert.Equal(t.getValue(max - 1), stat.BaseValue);
		Assert.Equal(-1f, t.getValue(max + 1));
		t.setLevel(0);
		Assert.Equal(1, t.CurrentLevel);
		Assert.Equal(first, stat.BaseValue);
		Assert.Equal(650, t.NextCoin);
	}
	#endregion

	#region SAVE :
	// J1, J2: readData takes "grdt", falls back to "grbu" when "grdt" is corrupt, keeps the values in memory when neither reads
	[Fact]
	public void SaveFallsBackToBackup()
	{
		freshFolder();
		PlayerData.CoinCount = 111;
		XMLManager.backupData();
		PlayerData.CoinCount = 222;
		XMLManager.writeData();
		PlayerData.CoinCount = 0;
		XMLManager.readData();
		Assert.Equal(222, PlayerData.CoinCount);

		File.WriteAllText("grdt", "<ShadowPlayerData><CoinCount>33");
		XMLManager.readData();
		Assert.Equal(111, PlayerData.CoinCount);

		File.Delete("grbu");
		PlayerData.CoinCount = 5;
		XMLManager.readData();
		Assert.Equal(5, PlayerData.CoinCount);
	}

	// J1: a saved swipe sensitivity outside 0.5..1.5 loads as the midpoint, the ends included
	[Theory]
	[InlineData(0.2f, 1f)]
	[InlineData(1.7f, 1f)]
	[InlineData(0.5f, 0.5f)]
	[InlineData(1.5f, 1.5f)]
	public void SwipeSensitivityClampedOnLoad(float saved, float loaded)
	{
		freshFolder();
		PlayerData.SwipeSensitivity = saved;
		XMLManager.writeData();
		PlayerData.SwipeSensitivity = 0.7f;
		XMLManager.readData();
		Assert.Equal(loaded, PlayerData.SwipeSensitivity);
		PlayerData.SwipeSensitivity = 1f;
	}

	// J1, J28: a saved challenge comes back with its modifier and progress only on its own day and month; otherwise a new one for today
	[Theory]
	[InlineData(0, 0, true)]
	[InlineData(1, 0, false)]
	[InlineData(0, 1, false)]
	public void DailyChallengeKeptOnlyOnItsDay(int dayShift, int monthShift, bool kept)
	{
		freshFolder();
		PlayerData.DailyChallenge = PlayerData.generateDailyChallenge(25, 2);
		PlayerData.DailyChallenge.addValue(1);
		PlayerData.ChallengeDay = DateTime.Now.Day + dayShift;
		PlayerData.ChallengeMonth = DateTime.Now.Month + monthShift;
		XMLManager.writeData();
		PlayerData.DailyChallenge = PlayerData.generateDailyChallenge(0, 0);
		XMLManager.readData();
		DailyChallenge c = PlayerData.DailyChallenge;
		if (kept) {
			Assert.Equal(25, c.ID);
			Assert.Equal(2, c.Modifier);
		}
		Assert.Equal(kept ? 1 : 0, c.CurrentValue);
		Assert.Equal(DailyChallengeStatus.Uncompleted, c.Status);
		Assert.Equal(DateTime.Now.Day, PlayerData.ChallengeDay);
		Assert.Equal(DateTime.Now.Month, PlayerData.ChallengeMonth);
	}

	// J32, J25: a green hole opens only a level that opens by green hole: Level 3's leaves the sold Level 4 unbought in the
	// save, and the next run is in an unlocked level
	[Fact]
	public void GreenHoleLeavesASoldLevelUnbought()
	{
		string before = statuses();
		try {
			setStatuses("U UU UUUBB");
			Harness.Boot("Level 3");
			StatePlayer.SelectedLevel = 2;
			Assert.True(Harness.WaitFor(() => Harness.Runner != null && Harness.Runner.State == CharaState.Run, 10f));
			Harness.PlaceAhead("Block/Finish/2", 2f, -GameManager.Player.position.y);
			Assert.True(Harness.WaitFor(() => EngineHost.SceneName == "level Transition", 10f), "the level did not end");
			setStatuses("U UU UUUUU");
			XMLManager.readData();
			Assert.Equal(ItemStatus.Unbought, PlayerData.LevelDatas[3].Status);
			Assert.Equal(ItemStatus.Unlocked, PlayerData.LevelDatas[StatePlayer.SelectedLevel].Status);
			Assert.NotEqual(3, StatePlayer.SelectedLevel);
		}
		finally {
			setStatuses(before);
			StatePlayer.SelectedLevel = 0;
		}
	}

	// J32, J1: at load a daily item unlocks its content inside its window (ends included) and relocks it outside; a selection
	// no longer owned falls back to 0
	[Fact]
	public void DailyItemWindowsAndProductsOnLoad()
	{
		List<DailyItem> items = PlayerData.DailyItems.ToList();
		string before = statuses();
		// a window of this year without today: up to yesterday, or from tomorrow on the first of January
		DateTime now = DateTime.Now;
		bool first = now.DayOfYear == 1;
		DateTime from = first ? now.AddDays(1) : new DateTime(now.Year, 1, 1), to = first ? new DateTime(now.Year, 12, 31) : now.AddDays(-1);
		try {
			freshFolder();
			PlayerData.DailyItems.Clear();
			PlayerData.DailyItems.Add(new DailyItem(0, now.Day, now.Month, now.Day, now.Month,
				new List<IAPItem> { new IAPItem(IAPItemType.Character, 3) }));
			PlayerData.DailyItems.Add(new DailyItem(1, from.Day, from.Month, to.Day, to.Month, new List<IAPItem> {
				new IAPItem(IAPItemType.Level, 4), new IAPItem(IAPItemType.Muncher, 1) }));
			PlayerData.DailyItems[0].IsUnlocked = false;
			PlayerData.DailyItems[1].IsUnlocked = true;
			setStatuses("UULL UU UULBU");
			StatePlayer.SelectedCharacter = 3;
			StatePlayer.SelectedMuncher = 1;
			StatePlayer.SelectedLevel = 4;
			XMLManager.writeData();

			setStatuses("ULUU LL ULLLL");
			XMLManager.readData();

			Assert.True(PlayerData.DailyItems[0].IsUnlocked);
			Assert.False(PlayerData.DailyItems[1].IsUnlocked);
			Assert.Equal("UULU UB UULBB", statuses());
			Assert.Equal(3, StatePlayer.SelectedCharacter);
			Assert.Equal(0, StatePlayer.SelectedMuncher);
			Assert.Equal(0, StatePlayer.SelectedLevel);
		}
		finally {
			PlayerData.DailyItems.Clear();
			PlayerData.DailyItems.AddRange(items);
			setStatuses(before);
			StatePlayer.SelectedCharacter = 0;
			StatePlayer.SelectedMuncher = 0;
			StatePlayer.SelectedLevel = 0;
		}
	}
	#endregion

	#region SCML :
	// J29: SCMLReader reads folders, animations (looping by default), mainline refs (parent -1 when absent), sprite and bone
	// keys (spin 1 when absent, pivot from the file when absent, angle past 360 wrapped); buildAnimations closes at the length
	[Fact]
	public void ScmlParsesASmallFile()
	{
		const string scml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<spriter_data scml_version=""1.0"">
	<folder id=""0"" name=""body"">
		<file id=""0"" name=""head.png"" width=""32"" height=""16"" pivot_x=""0.25"" pivot_y=""0.75""/>
	</folder>
	<entity id=""0"" name=""runner"">
		<animation id=""0"" name=""roll"" length=""400"" looping=""false"">
			<mainline>
				<key id=""0"" time=""0"">
					<bone_ref id=""0"" timeline=""1"" key=""0""/>
					<object_ref id=""0"" parent=""0"" timeline=""0"" key=""0"" z_index=""2""/>
				</key>
			</mainline>
			<timeline id=""0"" name=""head"">
				<key id=""0"" time=""100"" spin=""0"">
					<object folder=""0"" file=""0"" x=""1.5"" y=""-2"" angle=""400"" scale_x=""2""/>
				</key>
			</timeline>
			<timeline id=""1"" name=""root"" object_type=""bone"">
				<key id=""0"" time=""0"">
					<bone x=""3"" y=""4"" angle=""90""/>
				</key>
			</timeline>
		</animation>
		<animation id=""1"" name=""run"" length=""600"">
			<mainline>
				<key id=""0"" time=""0""/>
			</mainline>
		</animation>
	</entity>
</spriter_data>";
		SCMLAnimData data = new SCMLReader().readDatas(new TextAsset(Encoding.UTF8.GetBytes(scml)));

		SCMLFile file = data.Folders.Single().Files.Single();
		Assert.Equal("head.png", file.Name);
		Assert.Equal(new float[] { 32f, 16f, 0.25f, 0.75f }, new[] { file.Width, file.Height, file.PivotX, file.PivotY });
		Assert.Equal(2, data.Animations.Count);
		SCMLAnim roll = data.Animations[0];
		Assert.Equal("roll", roll.Name);
		Assert.Equal(400f, roll.Time);
		Assert.False(roll.Looping);
		Assert.True(data.Animations[1].Looping);

		SCMLMainlineKey key = roll.MainLine.MainlineKeys.Single();
		Assert.Equal(-1, key.BoneReferences.Single().ParentID);
		SCMLObjectRef oref = key.ObjectReferences.Single();
		Assert.Equal(new[] { 0, 0, 2 }, new[] { oref.ParentID, oref.TimelineID, oref.ZIndex });

		Assert.Equal(2, roll.Timelines.Count);
		SpriteTimelineKey skey = roll.SpriteTimelines.Single().SpriteTimelineKeys.Single();
		Assert.Equal(100f, skey.Time);
		Assert.Equal(0, skey.Spin);
		SCMLObject o = skey.Object;
		Assert.Equal(new float[] { 1.5f, -2f, 40f, 2f, 1f, 0.25f, 0.75f, 1f }, new[] { o.X, o.Y, o.Angle, o.ScaleX, o.ScaleY, o.PivotX, o.PivotY, o.Alpha });
		BoneTimelineKey bkey = roll.BoneTimelines.Single().BoneTimelineKeys.Single();
		Assert.Equal(1, bkey.Spin);
		Assert.Equal(new float[] { 3f, 4f, 90f }, new[] { bkey.Bone.X, bkey.Bone.Y, bkey.Bone.Angle });

		Anim built = new AnimationManager().buildAnimations(data)[0];
		Assert.Equal(2, built.Frames.Count);
		Assert.Equal(400f, built.getLastFrame().Interval);
		Assert.Equal("head", built.Frames[0].FrameObjects.Single().Name);
		Assert.Equal("root", built.Frames[0].FrameBones.Single().Name);
	}
	#endregion
}
