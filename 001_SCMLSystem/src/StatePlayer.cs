using UnityEngine;

/// <summary>
/// State of the current run and life, the selections, and the stats the run reads. Its fields start
/// on their own, without PlayerData: PlayerData's PowerUpLevel constructors write the stats'
/// BaseValue while PlayerData is being built.
/// </summary>
public static class StatePlayer
{
	#region Stats
	// Upgradeable stats, starting at their level 1 value until the PowerUpLevel sets them.
	public static readonly StatValue EnergyInterval = new StatValue(6f);
	public static readonly StatValue EnergyAmount = new StatValue(4.6f);
	public static readonly StatValue ShieldInterval = new StatValue(6f);
	public static readonly StatValue MaxShield = new StatValue(1f);
	public static readonly StatValue MunchInterval = new StatValue(6f);
	public static readonly StatValue WarpDistance = new StatValue(6f);
	public static readonly StatValue JetpackInterval = new StatValue(6f);
	public static readonly StatValue SplicerInterval = new StatValue(6f);
	// Spawn weights: biogel and energy rows spawn when Random.Range(1,10) <= Value; the item weights
	// share one roll with MapBlockManager's "nothing" weight of 2.
	public static readonly StatValue BiogelProb = new StatValue(6f);
	public static readonly StatValue EnergyProb = new StatValue(4f);
	public static readonly StatValue EggProb = new StatValue(2f);
	public static readonly StatValue GreenprintProb = new StatValue(3f);
	public static readonly StatValue ShieldProb = new StatValue(2f);
	public static readonly StatValue JetpackProb = new StatValue(2f);
	public static readonly StatValue SplicerProb = new StatValue(2f);

	private static readonly StatValue[] _stats = { EnergyInterval, EnergyAmount, ShieldInterval, MaxShield,
		MunchInterval, WarpDistance, JetpackInterval, SplicerInterval, BiogelProb, EnergyProb, EggProb,
		GreenprintProb, ShieldProb, JetpackProb, SplicerProb };

	private const float _characterspeed = 9f;
	private const float _energyspeed = 15f;

	/// <summary>
	/// Run speed in units per second; RacerSpeed skills add to it.
	/// </summary>
	public static float CharacterSpeed = _characterspeed;
	/// <summary>
	/// Speed while supercharged; ZombieSpeed skills add to it.
	/// </summary>
	public static float EnergySpeed = _energyspeed;
	public static readonly float WarpSpeed = 20f;
	public static readonly float MaxEnergy = 100f;
	/// <summary>
	/// Scale of the muncher's pull range.
	/// </summary>
	public static readonly float MunchRange = 6f;
	#endregion

	#region Run
	public static float Distance { get; set; }
	public static int Coin { get; set; }
	public static float CurrentEnergy { get; set; }
	public static int CurrentShield { get; set; }
	public static int MachineCount { get; set; }
	public static int GreenHoleCount { get; set; }
	/// <summary>
	/// Automatic revives left in this run, from the character's AutoRevive skills.
	/// </summary>
	public static int ReviveCount { get; set; }

	/// <summary>
	/// False between a death and the revive, so each death is handled once.
	/// </summary>
	public static bool Enable = true;
	public static bool IsEnergyBoosted { get; set; }
	public static bool IsInvulnerable { get; set; }
	public static bool IsMunching { get; set; }
	public static bool JetpackFlag { get; set; }
	public static bool SplicerFlag { get; set; }
	/// <summary>
	/// Set when the game over screen goes back to the main menu.
	/// </summary>
	public static bool MenuFlag { get; set; }

	// Instance ids of the muncher and its range, which pickups compare with what touches them.
	public static int MuncherID { get; set; }
	public static int MuncherRangeID { get; set; }
	#endregion

	#region Selection
	public static int SelectedLevel { get; set; }
	public static int SelectedCharacter { get; set; }
	public static int SelectedMuncher { get; set; }
	public static int PrevLevel { get; set; }
	public static int PrevCharacter { get; set; }
	public static int PrevMuncher { get; set; }
	#endregion

	public static bool HandHeld
	{
		get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	public static readonly FBManager FBMan = new FBManager();

	public static Transform getCharacterObject(int id)
	{
		return ((GameObject)Resources.Load("Character/" + id, typeof(GameObject))).transform;
	}

	public static Transform getMuncherObject(int id)
	{
		return ((GameObject)Resources.Load("Muncher/" + id, typeof(GameObject))).transform;
	}

	/// <summary>
	/// Sets every stat back to its base and adds the selected character's skills. BiogelBooster is
	/// not a stat: the game over screen reads it as a coin bonus.
	/// </summary>
	public static void setBoostValues()
	{
		foreach (StatValue stat in _stats)
		{
			stat.Boost = 0;
		}
		CharacterSpeed = _characterspeed;
		EnergySpeed = _energyspeed;
		ReviveCount = 0;

		foreach (Skill s in PlayerData.CharacterDatas[SelectedCharacter].Skills)
		{
			switch (s.SkillType)
			{
			case SkillType.BiogelPickup: BiogelProb.Boost += s.Modifier; break;
			case SkillType.EnergyInterval: EnergyInterval.Boost += s.Modifier; break;
			case SkillType.EnergyAmount: EnergyAmount.Boost += s.Modifier; break;
			case SkillType.EnergyPickup: EnergyProb.Boost += s.Modifier; break;
			case SkillType.ShieldInterval: ShieldInterval.Boost += s.Modifier; break;
			case SkillType.ShieldCount: MaxShield.Boost += s.Modifier; break;
			case SkillType.ShieldPickup: ShieldProb.Boost += s.Modifier; break;
			case SkillType.MuncherInterval: MunchInterval.Boost += s.Modifier; break;
			case SkillType.MuncherPickup: EggProb.Boost += s.Modifier; break;
			case SkillType.WarpDistance: WarpDistance.Boost += s.Modifier; break;
			case SkillType.WarpPickup: GreenprintProb.Boost += s.Modifier; break;
			case SkillType.AutoRevive: ReviveCount += (int)s.Modifier; break;
			case SkillType.ZombieSpeed: EnergySpeed += s.Modifier; break;
			case SkillType.JetpackInterval: JetpackInterval.Boost += s.Modifier; break;
			case SkillType.JetpackPickup: JetpackProb.Boost += s.Modifier; break;
			case SkillType.SplicerInterval: SplicerInterval.Boost += s.Modifier; break;
			case SkillType.SplicerPickup: SplicerProb.Boost += s.Modifier; break;
			case SkillType.RacerSpeed: CharacterSpeed += s.Modifier; break;
			default: break;
			}
		}
	}

	/// <summary>
	/// Clears the run for a new one; the revives come back from the selected character's skills. The
	/// runner stays disabled until the next one's CharacterManager enables it, so a paused runner no
	/// longer counts distance into the cleared run.
	/// </summary>
	public static void restart()
	{
		Distance = 0;
		Coin = 0;
		CurrentEnergy = 0;
		MachineCount = 0;
		GreenHoleCount = 0;
		revive();
		Enable = false;
		setBoostValues();
	}

	/// <summary>
	/// Starts a new life: enabled again, no shield and no power-up running.
	/// </summary>
	public static void revive()
	{
		Enable = true;
		CurrentShield = 0;
		IsEnergyBoosted = false;
		IsInvulnerable = false;
		IsMunching = false;
		JetpackFlag = false;
		SplicerFlag = false;
	}

	/// <summary>
	/// Moves to the next unlocked level after the selected one, wrapping to the first; with no other
	/// unlocked level the selection stays.
	/// </summary>
	public static void setNextLevel()
	{
		int count = PlayerData.LevelDatas.Count;
		for (int i = 1; i < count; i++)
		{
			int next = (SelectedLevel + i) % count;
			if (PlayerData.LevelDatas[next].Status == ItemStatus.Unlocked)
			{
				SelectedLevel = next;
				return;
			}
		}
	}
}
