/*
 * Holds the game's global state as static members that menus and gameplay scripts read and change
 * directly. For example, MenuRevive moves DNA from DNACount to DNASpent and raises ReviveCount,
 * and ClaimMenuBehaviour raises DailyCompleteCount before saving. Catalogue entries are reached by
 * indexing with an ID. Products, daily items, rewards and challenges point at them only through
 * those numbers, so new entries go at the end with the next ID, and existing ones must not be
 * reordered. generateDailyChallenge turns a challenge id into a configured DailyChallenge, using
 * pick to choose a target among unlocked entries, and getLevelCap maps a level to the total
 * distance it needs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Saved progress and the game's catalogues, filled at type init with each entry at the list
/// position equal to its ID. XMLManager copies the progress to and from the save file. Members are
/// initialised in the order written: the catalogues before the achievements (a CharacterReward reads
/// the character's name), everything before the first daily challenge.
/// </summary>
public static class PlayerData
{
	#region Settings
	/// <summary>
	/// A fresh save starts with music, sound effects and vibration all on.
	/// </summary>
	public static bool EnableBGM = true;
	public static bool EnableSFX = true;
	public static bool EnableVibration = true;
	/// <summary>
	/// Bounds for SwipeSensitivity, whose default of 1 sits midway between them. SwipeSensitivity
	/// is a plain writable field, so keeping it inside this range is up to whatever code assigns
	/// it.
	/// </summary>
	public static readonly float MinSwipeVal = 0.5f;
	public static readonly float MaxSwipeVal = 1.5f;
	/// <summary>
	/// Kept inside MinSwipeVal to MaxSwipeVal by whoever writes it; the bounds are readonly and
	/// cannot move.
	/// </summary>
	public static float SwipeSensitivity = 1f;
	#endregion

	#region Progress
	/// <summary>
	/// Starts false, as an auto-property default.
	/// </summary>
	public static bool IsPro { get; set; }
	/// <summary>
	/// A fresh save plays the tutorial; the level clears the flag after its first start.
	/// </summary>
	public static bool TutorialFlag = true;
	/// <summary>
	/// The best single-run distance; achievements 0 to 2 test it with DistanceRecordReq at 500,
	/// 1500 and 5000.
	/// </summary>
	public static float DistanceRecord { get; set; }
	/// <summary>
	/// Starts at 1, and getLevelCap(1) is 0, so a new save begins on level 1 with nothing run. By
	/// getLevelCap's numbers, a CurrentDistance of 2000 lies between the caps of level 3 (1500) and
	/// level 4 (3000), which is level 3 and 500 of its 1500-metre step.
	/// </summary>
	public static int CurrentLevel = 1;
	/// <summary>
	/// Distance run over all runs, which the level bar counts against getLevelCap.
	/// </summary>
	public static float CurrentDistance { get; set; }
	/// <summary>
	/// A readonly constant. Passed to getLevelCap it gives 250 * 50 * 49 = 612500.
	/// </summary>
	public static readonly int LevelCap = 50;
	/// <summary>
	/// Raised by one each time the daily challenge reward is claimed. Achievements 31 and 32 check
	/// it with DailyChallengeCountReq at 1 and 10.
	/// </summary>
	public static int DailyCompleteCount { get; set; }

	/// <summary>
	/// Lifetime counters that the achievement requirements of matching names test: shields 8/49,
	/// muncher 7/48, supercharge 9/50, warp 10/51, jetpack 40/52, splicer 41/53, jump, dash, air
	/// dash and roll in several tiers, deaths 27 and revives 23/24. GreenHoleRecord is the per-run
	/// best that achievements 37 and 38 check; GreenHoleCount is the lifetime total that
	/// achievement 39 checks.
	/// </summary>
	public static int ShieldCount { get; set; }
	public static int MuncherCount { get; set; }
	public static int PowerCount { get; set; }
	public static int WarpCount { get; set; }
	public static int JetpackCount { get; set; }
	public static int SplicerCount { get; set; }
	public static int JumpCount { get; set; }
	public static int DashCount { get; set; }
	public static int AirdashCount { get; set; }
	public static int RollCount { get; set; }
	public static int DeathCount { get; set; }
	public static int ReviveCount { get; set; }
	public static int GreenHoleCount { get; set; }
	public static int GreenHoleRecord { get; set; }

	/// <summary>
	/// When biogel is spent, lower CoinCount and raise CoinSpent by the same amount, so that
	/// TotalCoin stays unchanged. For example, 300 owned minus 100 spent gives 200 + 100 = 300.
	/// </summary>
	public static int CoinCount { get; set; }
	public static int CoinSpent { get; set; }
	/// <summary>
	/// Every biogel ever owned: what is left plus what was spent.
	/// </summary>
	public static int TotalCoin { get { return CoinCount + CoinSpent; } }
	/// <summary>
	/// MenuRevive checks DNACount &gt;= ReviveCost and then moves the cost from DNACount to
	/// DNASpent, following the same pattern as the biogel pair.
	/// </summary>
	public static int DNACount { get; set; }
	public static int DNASpent { get; set; }

	/// <summary>
	/// Achievements 28 to 30 test the first three flags with RateReq, LikeReq and FollowReq. No
	/// achievement in the table reads FBConnectFlag.
	/// </summary>
	public static bool RateFlag { get; set; }
	public static bool LikeFlag { get; set; }
	public static bool FollowFlag { get; set; }
	public static bool FBConnectFlag { get; set; }
	#endregion

	#region Power-up levels
	// Each constructor sets level 1 and writes its StatePlayer stat's BaseValue.
	public static readonly EnergyIntervalLevel EnergyIntLevel = new EnergyIntervalLevel();
	/// <summary>
	/// The fields are readonly, so each level object is created once, but the state inside each
	/// object can still change. There are eight objects in total, counting the one above, which
	/// matches achievement 26 (PowerUpLvReq(8), "Max out every power-up").
	/// </summary>
	public static readonly EnergyAmountLevel EnergyAmtLevel = new EnergyAmountLevel();
	public static readonly ShieldIntervalLevel ShieldIntLevel = new ShieldIntervalLevel();
	public static readonly ShieldAmountLevel ShieldAmtLevel = new ShieldAmountLevel();
	public static readonly MunchIntervalLevel MunchIntLevel = new MunchIntervalLevel();
	public static readonly WarpDistanceLevel WarpDisLevel = new WarpDistanceLevel();
	public static readonly JetpackIntervalLevel JetIntLevel = new JetpackIntervalLevel();
	/// <summary>
	/// Any new power-up level object added here would no longer match the 8 that achievement 26
	/// requires.
	/// </summary>
	public static readonly SplicerIntervalLevel SplicerIntLevel = new SplicerIntervalLevel();
	#endregion

	#region Catalogues
	/// <summary>
	/// Only Blip starts Unlocked. Gurk (ID 1) is Locked and is the CharacterReward of achievement
	/// 4. Vexa (ID 2) is sold by the character_vexa product, and Moko (ID 3) is the item of daily
	/// item 0. Each Skill pairs a skill type with a value, such as 20 for Gurk's BiogelBooster.
	/// Challenge 25 and CharacterReward both read Name, so a character must be listed here before
	/// anything refers to its ID.
	/// </summary>
	public static readonly List<CharaData> CharacterDatas = new List<CharaData>
	{
		new CharaData(0, "Blip", ItemStatus.Unlocked, new List<Skill> { new Skill(SkillType.BiogelPickup, 1) }),
		new CharaData(1, "Gurk", ItemStatus.Locked, new List<Skill> { new Skill(SkillType.BiogelBooster, 20) }),
		new CharaData(2, "Vexa", ItemStatus.Unbought, new List<Skill> { new Skill(SkillType.AutoRevive, 1), new Skill(SkillType.ShieldCount, 1) }),
		new CharaData(3, "Moko", ItemStatus.Unbought, new List<Skill> { new Skill(SkillType.RacerSpeed, 1), new Skill(SkillType.JetpackInterval, 2) }),
	};

	/// <summary>
	/// Chomper starts Unlocked. Gobbler (ID 1) is Locked and is the MuncherReward of achievement 1.
	/// The list has two entries, which is the count that achievement 66 (CMuncherCountReq(2), "Own
	/// 2 munchers") asks for.
	/// </summary>
	public static readonly List<MuncherData> MuncherDatas = new List<MuncherData>
	{
		new MuncherData(0, "Chomper", ItemStatus.Unlocked),
		new MuncherData(1, "Gobbler", ItemStatus.Locked),
	};

	// Levels 2 and 3 open through the green hole portals, 4 with a product, 5 with a daily item.
	public static readonly List<LevelData> LevelDatas = new List<LevelData>
	{
		new LevelData(0, "Level 1", ItemStatus.Unlocked),
		new LevelData(1, "Level 2", ItemStatus.Locked),
		new LevelData(2, "Level 3", ItemStatus.Locked),
		new LevelData(3, "Level 4", ItemStatus.Unbought),
		new LevelData(4, "Level 5", ItemStatus.Unbought),
	};

	/// <summary>
	/// Each IAPItem Parameter points into a catalogue by ID: Character 2 is Vexa and Level 3 is
	/// "Level 4", both of which start Unbought.
	/// </summary>
	public static readonly List<IAPProduct> IAPProductDatas = new List<IAPProduct>
	{
		new IAPProduct("character_vexa", new List<IAPItem> { new IAPItem(IAPItemType.Character, 2) }),
		new IAPProduct("level_4", new List<IAPItem> { new IAPItem(IAPItemType.Level, 3) }),
	};

	// Windows are day/month pairs of the current year, both ends included.
	public static readonly List<DailyItem> DailyItems = new List<DailyItem>
	{
		new DailyItem(0, 24, 10, 7, 11, new List<IAPItem> { new IAPItem(IAPItemType.Character, 3) }),
		new DailyItem(1, 1, 12, 31, 12, new List<IAPItem> { new IAPItem(IAPItemType.Level, 4) }),
	};
	#endregion

	#region Achievements
	// The game names indices: 0-2 distance record, 3-6 level, 7/48 muncher, 8/49 shield, 9/50
	// supercharge, 10/51 warp, 11,12,45,54,55 jump, 13,14,46,56,57 dash, 15,16,47,58,59 air dash,
	// 17-19 biogel, 22 total biogel, 27 death, 34-36 and 43-44 maps, 37-38 green hole record, 39 green
	// holes, 40/52 jetpack, 41/53 splicer, 60-64 roll, 65-66 unlocks. Tiers of one kind ascend.
	public static readonly List<Achievement> Achievements = new List<Achievement>
	{
		new Achievement(0, AchievementType.Distance, "First Steps", AchievementStatus.Locked) { Requirement = new DistanceRecordReq(500), Reward = new CoinReward(100), Description = "Run 500 m in one run" },
		new Achievement(1, AchievementType.Distance, "Long Haul", AchievementStatus.Locked) { Requirement = new DistanceRecordReq(1500), Reward = new MuncherReward(1), Description = "Run 1500 m in one run" },
		new Achievement(2, AchievementType.Distance, "Marathon", AchievementStatus.Locked) { Requirement = new DistanceRecordReq(5000), Reward = new DNAReward(5), Description = "Run 5000 m in one run" },
		new Achievement(3, AchievementType.Level, "Rising", AchievementStatus.Locked) { Requirement = new CurrentLevelReq(5), Reward = new CoinReward(200), Description = "Reach level 5" },
		new Achievement(4, AchievementType.Level, "Seasoned", AchievementStatus.Locked) { Requirement = new CurrentLevelReq(10), Reward = new CharacterReward(1), Description = "Reach level 10" },
		new Achievement(5, AchievementType.Level, "Veteran", AchievementStatus.Locked) { Requirement = new CurrentLevelReq(20), Reward = new DNAReward(5), Description = "Reach level 20" },
		new Achievement(6, AchievementType.Level, "Legend", AchievementStatus.Locked) { Requirement = new CurrentLevelReq(30), Reward = new DNAReward(10), Description = "Reach level 30" },
		new Achievement(7, AchievementType.Powerup, "Hungry", AchievementStatus.Locked) { Requirement = new MuncherCountReq(10), Reward = new CoinReward(200), Description = "Call the muncher 10 times" },
		new Achievement(8, AchievementType.Powerup, "Shielded", AchievementStatus.Locked) { Requirement = new ShieldCountReq(10), Reward = new CoinReward(200), Description = "Pick up 10 shields" },
		new Achievement(9, AchievementType.Powerup, "Supercharged", AchievementStatus.Locked) { Requirement = new PowerCountReq(10), Reward = new CoinReward(200), Description = "Supercharge 10 times" },
		new Achievement(10, AchievementType.Powerup, "Warp Rookie", AchievementStatus.Locked) { Requirement = new WarpCountReq(5), Reward = new CoinReward(200), Description = "Enter the warp zone 5 times" },
		new Achievement(11, AchievementType.Platformer, "Hopper", AchievementStatus.Locked) { Requirement = new JumpCountReq(50), Reward = new CoinReward(50), Description = "Jump 50 times" },
		new Achievement(12, AchievementType.Platformer, "Jumper", AchievementStatus.Locked) { Requirement = new JumpCountReq(250), Reward = new CoinReward(100), Description = "Jump 250 times" },
		new Achievement(13, AchievementType.Platformer, "Dasher", AchievementStatus.Locked) { Requirement = new DashCountReq(50), Reward = new CoinReward(50), Description = "Dash 50 times" },
		new Achievement(14, AchievementType.Platformer, "Sprinter", AchievementStatus.Locked) { Requirement = new DashCountReq(250), Reward = new CoinReward(100), Description = "Dash 250 times" },
		new Achievement(15, AchievementType.Platformer, "Glider", AchievementStatus.Locked) { Requirement = new AirDashCountReq(50), Reward = new CoinReward(50), Description = "Air dash 50 times" },
		new Achievement(16, AchievementType.Platformer, "Flyer", AchievementStatus.Locked) { Requirement = new AirDashCountReq(250), Reward = new CoinReward(100), Description = "Air dash 250 times" },
		new Achievement(17, AchievementType.Biogel, "Collector", AchievementStatus.Locked) { Requirement = new CointCountReq(1000), Reward = new CoinReward(100), Description = "Own 1000 biogels" },
		new Achievement(18, AchievementType.Biogel, "Hoarder", AchievementStatus.Locked) { Requirement = new CointCountReq(5000), Reward = new DNAReward(2), Description = "Own 5000 biogels" },
		new Achievement(19, AchievementType.Biogel, "Biogel Baron", AchievementStatus.Locked) { Requirement = new CointCountReq(20000), Reward = new DNAReward(5), Description = "Own 20000 biogels" },
		new Achievement(20, AchievementType.Biogel, "Shopper", AchievementStatus.Locked) { Requirement = new CoinSpentReq(1000), Reward = new CoinReward(100), Description = "Spend 1000 biogels" },
		new Achievement(21, AchievementType.Biogel, "Big Spender", AchievementStatus.Locked) { Requirement = new CoinSpentReq(10000), Reward = new DNAReward(3), Description = "Spend 10000 biogels" },
		new Achievement(22, AchievementType.Biogel, "Fortune", AchievementStatus.Locked) { Requirement = new TotalCoinReq(50000), Reward = new DNAReward(10), Description = "Earn 50000 biogels in total" },
		new Achievement(23, AchievementType.Challenge, "Second Chance", AchievementStatus.Locked) { Requirement = new ReviveCountReq(1), Reward = new CoinReward(100), Description = "Revive with DNA" },
		new Achievement(24, AchievementType.Challenge, "Unstoppable", AchievementStatus.Locked) { Requirement = new ReviveCountReq(10), Reward = new DNAReward(3), Description = "Revive with DNA 10 times" },
		new Achievement(25, AchievementType.Powerup, "Lab Rat", AchievementStatus.Locked) { Requirement = new PowerUpLvReq(1), Reward = new CoinReward(200), Description = "Max out one power-up" },
		new Achievement(26, AchievementType.Powerup, "Mad Scientist", AchievementStatus.Locked) { Requirement = new PowerUpLvReq(8), Reward = new DNAReward(10), Description = "Max out every power-up" },
		new Achievement(27, AchievementType.Challenge, "Clumsy", AchievementStatus.Locked) { Requirement = new DeathCountReq(100), Reward = new CoinReward(100), Description = "Die 100 times" },
		new Achievement(28, AchievementType.Challenge, "Critic", AchievementStatus.Locked) { Requirement = new RateReq(), Reward = new CoinReward(200), Description = "Rate the game" },
		new Achievement(29, AchievementType.Challenge, "Fan", AchievementStatus.Locked) { Requirement = new LikeReq(), Reward = new CoinReward(200), Description = "Like the game" },
		new Achievement(30, AchievementType.Challenge, "Follower", AchievementStatus.Locked) { Requirement = new FollowReq(), Reward = new CoinReward(200), Description = "Follow the game" },
		new Achievement(31, AchievementType.Challenge, "Daily Runner", AchievementStatus.Locked) { Requirement = new DailyChallengeCountReq(1), Reward = new CoinReward(100), Description = "Complete a daily challenge" },
		new Achievement(32, AchievementType.Challenge, "Routine", AchievementStatus.Locked) { Requirement = new DailyChallengeCountReq(10), Reward = new DNAReward(5), Description = "Complete 10 daily challenges" },
		new Achievement(33, AchievementType.Map, "Explorer", AchievementStatus.Locked) { Requirement = new LevelCountReq(3), Reward = new CoinReward(300), Description = "Unlock 3 levels" },
		new Achievement(34, AchievementType.Map, "Level 1 Cleared", AchievementStatus.Locked) { Requirement = new MapFinishReq(0), Reward = new CoinReward(200), Description = "Finish Level 1" },
		new Achievement(35, AchievementType.Map, "Level 2 Cleared", AchievementStatus.Locked) { Requirement = new MapFinishReq(1), Reward = new CoinReward(300), Description = "Finish Level 2" },
		new Achievement(36, AchievementType.Map, "Level 3 Cleared", AchievementStatus.Locked) { Requirement = new MapFinishReq(2), Reward = new CoinReward(400), Description = "Finish Level 3" },
		new Achievement(37, AchievementType.Map, "Into the Hole", AchievementStatus.Locked) { Requirement = new GreenholeRecordReq(1), Reward = new CoinReward(100), Description = "Go through a green hole in one run" },
		new Achievement(38, AchievementType.Map, "Hole Hopper", AchievementStatus.Locked) { Requirement = new GreenholeRecordReq(3), Reward = new DNAReward(3), Description = "Go through 3 green holes in one run" },
		new Achievement(39, AchievementType.Map, "Green Regular", AchievementStatus.Locked) { Requirement = new GreenholeCountReq(10), Reward = new DNAReward(2), Description = "Go through 10 green holes" },
		new Achievement(40, AchievementType.Powerup, "Jet Setter", AchievementStatus.Locked) { Requirement = new JetpackCountReq(10), Reward = new CoinReward(200), Description = "Fly the jetpack 10 times" },
		new Achievement(41, AchievementType.Powerup, "Splitter", AchievementStatus.Locked) { Requirement = new SplicerCountReq(10), Reward = new CoinReward(200), Description = "Use the splicer 10 times" },
		new Achievement(42, AchievementType.Challenge, "Achiever", AchievementStatus.Locked) { Requirement = new ChallengeCountReq(30), Reward = new DNAReward(10), Description = "Claim 30 achievements" },
		new Achievement(43, AchievementType.Map, "Level 4 Cleared", AchievementStatus.Locked) { Requirement = new MapFinishReq(3), Reward = new CoinReward(500), Description = "Finish Level 4" },
		new Achievement(44, AchievementType.Map, "Level 5 Cleared", AchievementStatus.Locked) { Requirement = new MapFinishReq(4), Reward = new CoinReward(500), Description = "Finish Level 5" },
		new Achievement(45, AchievementType.Platformer, "Bouncer", AchievementStatus.Locked) { Requirement = new JumpCountReq(1000), Reward = new CoinReward(300), Description = "Jump 1000 times" },
		new Achievement(46, AchievementType.Platformer, "Rusher", AchievementStatus.Locked) { Requirement = new DashCountReq(1000), Reward = new CoinReward(300), Description = "Dash 1000 times" },
		new Achievement(47, AchievementType.Platformer, "Soarer", AchievementStatus.Locked) { Requirement = new AirDashCountReq(1000), Reward = new CoinReward(300), Description = "Air dash 1000 times" },
		new Achievement(48, AchievementType.Powerup, "Ravenous", AchievementStatus.Locked) { Requirement = new MuncherCountReq(100), Reward = new DNAReward(3), Description = "Call the muncher 100 times" },
		new Achievement(49, AchievementType.Powerup, "Fortified", AchievementStatus.Locked) { Requirement = new ShieldCountReq(100), Reward = new DNAReward(3), Description = "Pick up 100 shields" },
		new Achievement(50, AchievementType.Powerup, "Overcharged", AchievementStatus.Locked) { Requirement = new PowerCountReq(100), Reward = new DNAReward(3), Description = "Supercharge 100 times" },
		new Achievement(51, AchievementType.Powerup, "Warp Master", AchievementStatus.Locked) { Requirement = new WarpCountReq(50), Reward = new DNAReward(3), Description = "Enter the warp zone 50 times" },
		new Achievement(52, AchievementType.Powerup, "Jet Ace", AchievementStatus.Locked) { Requirement = new JetpackCountReq(100), Reward = new DNAReward(3), Description = "Fly the jetpack 100 times" },
		new Achievement(53, AchievementType.Powerup, "Geneticist", AchievementStatus.Locked) { Requirement = new SplicerCountReq(100), Reward = new DNAReward(3), Description = "Use the splicer 100 times" },
		new Achievement(54, AchievementType.Platformer, "Springs", AchievementStatus.Locked) { Requirement = new JumpCountReq(5000), Reward = new DNAReward(3), Description = "Jump 5000 times" },
		new Achievement(55, AchievementType.Platformer, "Moon Boots", AchievementStatus.Locked) { Requirement = new JumpCountReq(10000), Reward = new DNAReward(5), Description = "Jump 10000 times" },
		new Achievement(56, AchievementType.Platformer, "Blur", AchievementStatus.Locked) { Requirement = new DashCountReq(5000), Reward = new DNAReward(3), Description = "Dash 5000 times" },
		new Achievement(57, AchievementType.Platformer, "Lightspeed", AchievementStatus.Locked) { Requirement = new DashCountReq(10000), Reward = new DNAReward(5), Description = "Dash 10000 times" },
		new Achievement(58, AchievementType.Platformer, "Sky Runner", AchievementStatus.Locked) { Requirement = new AirDashCountReq(5000), Reward = new DNAReward(3), Description = "Air dash 5000 times" },
		new Achievement(59, AchievementType.Platformer, "Stratosphere", AchievementStatus.Locked) { Requirement = new AirDashCountReq(10000), Reward = new DNAReward(5), Description = "Air dash 10000 times" },
		new Achievement(60, AchievementType.Platformer, "Tumbler", AchievementStatus.Locked) { Requirement = new RollCountReq(50), Reward = new CoinReward(50), Description = "Roll 50 times" },
		new Achievement(61, AchievementType.Platformer, "Roller", AchievementStatus.Locked) { Requirement = new RollCountReq(250), Reward = new CoinReward(100), Description = "Roll 250 times" },
		new Achievement(62, AchievementType.Platformer, "Barrel", AchievementStatus.Locked) { Requirement = new RollCountReq(1000), Reward = new CoinReward(300), Description = "Roll 1000 times" },
		new Achievement(63, AchievementType.Platformer, "Boulder", AchievementStatus.Locked) { Requirement = new RollCountReq(5000), Reward = new DNAReward(3), Description = "Roll 5000 times" },
		new Achievement(64, AchievementType.Platformer, "Avalanche", AchievementStatus.Locked) { Requirement = new RollCountReq(10000), Reward = new DNAReward(5), Description = "Roll 10000 times" },
		new Achievement(65, AchievementType.Challenge, "Crew", AchievementStatus.Locked) { Requirement = new CharacterCountReq(3), Reward = new DNAReward(3), Description = "Own 3 characters" },
		new Achievement(66, AchievementType.Challenge, "Pet Owner", AchievementStatus.Locked) { Requirement = new CMuncherCountReq(2), Reward = new CoinReward(300), Description = "Own 2 munchers" },
	};
	#endregion

	#region Daily challenge
	/// <summary>
	/// One shared generator, seeded once, so repeated picks do not share a seed. It must stay
	/// declared above DailyChallenge, because static initialisers run in the order written; if the
	/// first challenge were of type 24 to 26, it would reach pick while RandomVal was still null.
	/// </summary>
	public static readonly System.Random RandomVal = new System.Random();
	// Today's challenge; XMLManager.readData keeps a saved one of the same day or rolls a new one.
	public static DailyChallenge DailyChallenge = generateDailyChallenge(0, -1);
	/// <summary>
	/// Together with ChallengeMonth, this is the date stamp of the current challenge. Both are
	/// taken from local time when the type first initialises; no year is stored.
	/// </summary>
	public static int ChallengeDay = DateTime.Now.Day;
	public static int ChallengeMonth = DateTime.Now.Month;

	/// <summary>
	/// Builds challenge 0..34. Where the type needs a level, character or muncher id, that id is the
	/// modifier; -1 picks one of the unlocked ones. Other types ignore the modifier.
	/// </summary>
	public static DailyChallenge generateDailyChallenge(int id, int modifier)
	{
		// An id outside 0 to 34, such as 35 or -1, falls through default into case 0 and comes
		// back as challenge 0, "Start 3 runs". The requested id is not kept in that case.
		switch (id)
		{
		default:
		// In each case the arguments are: id, counted type, target, reward kind and reward amount.
		// The harder tier of a type usually pays DNA instead of biogel.
		case 0: return challenge(0, DailyChallengeType.Run, 3, RewardType.Biogel, 100, "Start 3 runs");
		case 1: return challenge(1, DailyChallengeType.Run, 10, RewardType.DNA, 1, "Start 10 runs");
		// Distance targets are in metres: 3000 here means a total of 3000 m across any number of
		// runs that day.
		case 2: return challenge(2, DailyChallengeType.Distance, 3000, RewardType.Biogel, 200, "Run 3000 m in total");
		case 3: return challenge(3, DailyChallengeType.Distance, 10000, RewardType.DNA, 2, "Run 10000 m in total");
		case 4: return challenge(4, DailyChallengeType.BiogelCollect, 300, RewardType.Biogel, 150, "Collect 300 biogels");
		case 5: return challenge(5, DailyChallengeType.BiogelCollect, 1000, RewardType.DNA, 2, "Collect 1000 biogels");
		case 6: return challenge(6, DailyChallengeType.BiogelSpent, 500, RewardType.Biogel, 150, "Spend 500 biogels");
		// LevelUp counts levels gained. By getLevelCap, a player at 0 m on level 1 needs 500 m for
		// this challenge, and 3000 m (level 4) for challenge 8.
		case 7: return challenge(7, DailyChallengeType.LevelUp, 1, RewardType.Biogel, 150, "Gain a level");
		case 8: return challenge(8, DailyChallengeType.LevelUp, 3, RewardType.DNA, 2, "Gain 3 levels");
		case 9: return challenge(9, DailyChallengeType.Jump, 50, RewardType.Biogel, 100, "Jump 50 times");
		case 10: return challenge(10, DailyChallengeType.Jump, 200, RewardType.DNA, 1, "Jump 200 times");
		case 11: return challenge(11, DailyChallengeType.Airdash, 30, RewardType.Biogel, 100, "Air dash 30 times");
		case 12: return challenge(12, DailyChallengeType.Airdash, 100, RewardType.DNA, 1, "Air dash 100 times");
		case 13: return challenge(13, DailyChallengeType.Roll, 30, RewardType.Biogel, 100, "Roll 30 times");
		case 14: return challenge(14, DailyChallengeType.Roll, 100, RewardType.DNA, 1, "Roll 100 times");
		case 15: return challenge(15, DailyChallengeType.Warpzone, 1, RewardType.Biogel, 150, "Enter the warp zone");
		case 16: return challenge(16, DailyChallengeType.Warpzone, 3, RewardType.DNA, 2, "Enter the warp zone 3 times");
		// A type can appear under more than one id. SuperCharge is used by 17 (3 uses, 150 biogel)
		// and by 33 (10 uses, 2 DNA), and Jetpack likewise by 31 and 34, so only the id tells them
		// apart.
		case 17: return challenge(17, DailyChallengeType.SuperCharge, 3, RewardType.Biogel, 150, "Supercharge 3 times");
		case 18: return challenge(18, DailyChallengeType.Shield, 3, RewardType.Biogel, 150, "Pick up 3 shields");
		case 19: return challenge(19, DailyChallengeType.Muncher, 3, RewardType.Biogel, 150, "Call the muncher 3 times");
		case 20: return challenge(20, DailyChallengeType.LabItem, 1, RewardType.Biogel, 200, "Upgrade a power-up in the laboratory");
		case 21: return challenge(21, DailyChallengeType.Greenhole, 1, RewardType.Biogel, 200, "Go through a green hole");
		case 22: return challenge(22, DailyChallengeType.Greenhole, 3, RewardType.DNA, 2, "Go through 3 green holes");
		// When this type is active, MenuRevive.revive adds 1 after spending DNA. An automatic
		// revive does not count toward it.
		case 23: return challenge(23, DailyChallengeType.ReviveDNA, 1, RewardType.Biogel, 150, "Revive with DNA");
		case 24:
			// ConvertAll keeps catalogue order, so each status's index is also the level's ID, and
			// pick can return that index. A given modifier is used as an index without checks, so
			// it must lie inside LevelDatas, or the indexer throws. On a new save only level 0 is
			// Unlocked, so this reads "Run 2 times in Level 1".
			modifier = pick(modifier, LevelDatas.ConvertAll(d => d.Status));
			return challenge(24, DailyChallengeType.MapLevel, 2, RewardType.Biogel, 200, "Run 2 times in " + LevelDatas[modifier].LevelName, modifier);
		case 25:
			modifier = pick(modifier, CharacterDatas.ConvertAll(d => d.Status));
			// On a new save only Blip is Unlocked, so a -1 modifier makes this "Run 3 times as
			// Blip".
			return challenge(25, DailyChallengeType.CharacterID, 3, RewardType.Biogel, 200, "Run 3 times as " + CharacterDatas[modifier].Name, modifier);
		case 26:
			// On a new save only Chomper is Unlocked, so a -1 modifier makes this "Run 3 times
			// with Chomper".
			modifier = pick(modifier, MuncherDatas.ConvertAll(d => d.Status));
			return challenge(26, DailyChallengeType.MuncherID, 3, RewardType.Biogel, 200, "Run 3 times with " + MuncherDatas[modifier].Name, modifier);
		// This case and the next pass no modifier, so the challenge's Modifier is 0.
		case 27: return challenge(27, DailyChallengeType.DiffCharacter, 1, RewardType.Biogel, 100, "Run with another character");
		case 28: return challenge(28, DailyChallengeType.DiffMuncher, 1, RewardType.Biogel, 100, "Run with another muncher");
		case 29: return challenge(29, DailyChallengeType.Death, 5, RewardType.Biogel, 100, "Die 5 times");
		case 30: return challenge(30, DailyChallengeType.DeathFall, 3, RewardType.Biogel, 100, "Fall into a pit 3 times");
		case 31: return challenge(31, DailyChallengeType.Jetpack, 3, RewardType.Biogel, 150, "Fly the jetpack 3 times");
		case 32: return challenge(32, DailyChallengeType.Splicer, 3, RewardType.Biogel, 150, "Use the splicer 3 times");
		case 33: return challenge(33, DailyChallengeType.SuperCharge, 10, RewardType.DNA, 2, "Supercharge 10 times");
		case 34: return challenge(34, DailyChallengeType.Jetpack, 10, RewardType.DNA, 2, "Fly the jetpack 10 times");
		}
	}

	/// <summary>
	/// Description and Modifier are set after construction through the DailyChallenge setters,
	/// because the constructor takes only the first five values. A modifier of 0 is the default for
	/// every type that has no target.
	/// </summary>
	private static DailyChallenge challenge(int id, DailyChallengeType type, int maxValue, RewardType rewardType, int rewardAmount, string description, int modifier = 0)
	{
		DailyChallenge ret = new DailyChallenge(id, type, maxValue, rewardType, rewardAmount);
		ret.Description = description;
		ret.Modifier = modifier;
		return ret;
	}

	/// <summary>
	/// Keeps a given id; for -1, one of the unlocked entries at random (the first entry if none).
	/// </summary>
	private static int pick(int modifier, List<ItemStatus> statuses)
	{
		// A saved challenge keeps its target: a non-negative id is returned unchanged, without
		// checking its status or its range.
		if (modifier >= 0)
		{
			return modifier;
		}
		List<int> owned = new List<int>();
		for (int i = 0; i < statuses.Count; i++)
		{
			// Only Unlocked entries are candidates; Locked and Unbought entries are skipped.
			if (statuses[i] == ItemStatus.Unlocked)
			{
				owned.Add(i);
			}
		}
		// Next(n) returns 0 to n-1, so the result is always an owned index. With Blip and Vexa
		// owned, the list is [0, 2], and Next(2) picks one of those two IDs. If nothing is
		// Unlocked, 0 is returned, which still indexes the first catalogue entry.
		return owned.Count > 0 ? owned[RandomVal.Next(owned.Count)] : 0;
	}
	#endregion

	/// <summary>
	/// Total distance at which a level is reached: level 1 at 0, 2 at 500, 3 at 1500, each level
	/// 500 further than the step before.
	/// </summary>
	public static float getLevelCap(int level)
	{
		// The 250f operand makes the arithmetic float from the first multiplication, so the level
		// product cannot overflow an int. For example, level 4 gives 250 * 4 * 3 = 3000, and level
		// 10 gives 22500. The step from level L to L+1 is 500 * L, so it is 1500 from 3 to 4.
		// Level 0 also gives 0, the same as level 1.
		return 250f * level * (level - 1);
	}
}
