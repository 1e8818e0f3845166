/*
 * Holds the player's progress, counters, settings and catalogue state as plain get/set properties
 * with no logic, so one object carries a whole save. Scalar properties mirror single values, and
 * each list holds one entry per catalogue item, achievement, product or daily item.
 */
using System.Collections.Generic;

/// <summary>
/// The save snapshot XMLManager fills from PlayerData and StatePlayer and FileManager writes as XML.
/// A new one is empty: no entries in its lists, which XMLManager.readData takes as "no save".
/// </summary>
public class ShadowPlayerData
{
	public bool IsPro { get; set; }
	public bool TutorialFlag { get; set; }
	public float DistanceRecord { get; set; }
	//item level
	public int EnergyIntLevel { get; set; }
	public int EnergyAmtLevel { get; set; }
	public int ShieldIntLevel { get; set; }
	public int ShieldAmtLevel { get; set; }
	public int MunchIntLevel { get; set; }
	public int WarpDisLevel { get; set; }
	public int JetIntLevel { get; set; }
	public int SplicerIntLevel { get; set; }
	//player level
	public int CurrentLevel { get; set; }
	public float CurrentDistance { get; set; }
	public int DailyCompleteCount { get; set; }
	//item ability counter
	public int ShieldCount { get; set; }
	public int MuncherCount { get; set; }
	public int PowerCount { get; set; }
	public int WarpCount { get; set; }
	public int JetpackCount { get; set; }
	public int SplicerCount { get; set; }
	//character counter
	public int JumpCount { get; set; }
	public int DashCount { get; set; }
	public int AirdashCount { get; set; }
	public int DeathCount { get; set; }
	public int ReviveCount { get; set; }
	public int RollCount { get; set; }
	//greenhole counter
	public int GreenHoleCount { get; set; }
	public int GreenHoleRecord { get; set; }
	//currency counter
	public int CoinCount { get; set; }
	public int CoinSpent { get; set; }
	public int DNACount { get; set; }
	public int DNASpent { get; set; }
	//social flag
	public bool RateFlag { get; set; }
	public bool LikeFlag { get; set; }
	public bool FollowFlag { get; set; }
	public bool FBConnectFlag { get; set; }
	//daily challenge
	public int ChallengeID { get; set; }
	public int ChallengeDay { get; set; }
	public int ChallengeMonth { get; set; }
	public int ChallengeCurrentValue { get; set; }
	public int ChallengeStatus { get; set; }
	public int ChallengeModifier { get; set; }
	//selection
	public int SelectedLevel { get; set; }
	public int SelectedCharacter { get; set; }
	public int SelectedMuncher { get; set; }
	/// <summary>
	/// The selections mirror StatePlayer's Selected and Prev properties one for one, as the same
	/// int ids, so a load can copy them straight back.
	/// </summary>
	public int PrevLevel { get; set; }
	public int PrevCharacter { get; set; }
	public int PrevMuncher { get; set; }
	//settings
	public bool EnableBGM { get; set; }
	public bool EnableSFX { get; set; }
	public bool EnableVibration { get; set; }
	/// <summary>
	/// SwipeSensitivity is the only float setting here; the other three settings are on/off
	/// switches.
	/// </summary>
	public float SwipeSensitivity { get; set; }
	//catalogue state
	public List<ShadowItemData> CharacterDatas { get; set; }
	public List<ShadowItemData> MuncherDatas { get; set; }
	public List<ShadowItemData> LevelDatas { get; set; }
	public List<ShadowItemData> Achievements { get; set; }
	/// <summary>
	/// ProductDatas uses ShadowProductData, keyed by a string ID, while the other five lists use
	/// ShadowItemData with int IDs and a Status.
	/// </summary>
	public List<ShadowProductData> ProductDatas { get; set; }
	public List<ShadowItemData> DailyItemDatas { get; set; }

	/// <summary>
	/// The constructor is the only code here. It gives all six lists an empty instance, so code
	/// that fills the snapshot can add entries at once without a null check.
	/// </summary>
	public ShadowPlayerData()
	{
		CharacterDatas = new List<ShadowItemData>();
		MuncherDatas = new List<ShadowItemData>();
		LevelDatas = new List<ShadowItemData>();
		Achievements = new List<ShadowItemData>();
		ProductDatas = new List<ShadowProductData>();
		DailyItemDatas = new List<ShadowItemData>();
	}
}
