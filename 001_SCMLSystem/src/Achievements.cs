/*
 * Defines player achievements and daily challenges. Each Achievement pairs an AchievementReq with
 * an AchievementReward: the requirement's check reads counters or flags from PlayerData and
 * compares them with a threshold, and the reward's getReward writes currency or unlock status back
 * into PlayerData. Calling updateStatus runs the requirement and raises the status to New when it
 * passes. Paying the reward is left to the caller through Reward.getReward. DailyChallenge works
 * on its own: it builds up progress to a cap, moves to New when the cap is reached, and pays a
 * coin or DNA amount once through getReward, which marks it Completed.
 */
using UnityEngine;

public class Achievement
{
	private int _id;
	public int ID { get{ return _id;} }
	
	private AchievementType _type;
	public AchievementType AchievementType { get{ return _type;} }
	
	private string _name;
	public string Name { get{ return _name;} }
	
	
	private AchievementStatus _status;
	/// <summary>
	/// Status can only rise. The setter ignores any value whose underlying enum number is not
	/// greater than the current one, so assigning a lower or equal state is silently dropped. The
	/// constructor writes _status directly, so an achievement can start in any state.
	/// </summary>
	public AchievementStatus Status
	{
		get{ return _status;}
		set
		{
			if ( value > _status)
				_status = value;
		}
	}
	
	/// <summary>
	/// Re-evaluates the requirement only while the status is numerically below Completed. When
	/// check passes it requests New, which the one-way setter accepts only if the current status is
	/// lower than New. It does not grant the reward.
	/// </summary>
	public void updateStatus ()
	{
		if ((int)_status < (int)AchievementStatus.Completed )
		{
			// Requirement must be assigned before this runs, because it is dereferenced without a
			// null test.
			if (Requirement.check())
			{
				Status = AchievementStatus.New;
			}
		}
		
	}
	
	public AchievementReward Reward;
	public AchievementReq Requirement;
	public string Description;
	
	public bool ShowFlag = false;
	
	
	public Achievement (int id, AchievementType achievementType, string name, AchievementStatus status)
	{
		_id = id;
		_type = achievementType;
		_name = name;
		_status = status;
	}
}


/// <summary>
/// Base for all requirements. Counter-based subclasses store their threshold in _amount and return
/// true from check when the tracked PlayerData value is at or above it, so an amount of zero or
/// less passes at once.
/// </summary>
public abstract class AchievementReq
{
	
	public int Amount {get{ return _amount;}}
	
	protected int _amount;
	
	protected AchievementReq(){}
	
	public abstract bool check();
	
}

public class ChallengeCountReq: AchievementReq
{
	public ChallengeCountReq(int amount)
	{
		_amount =amount;
	}
	
	/// <summary>
	/// Counts entries in PlayerData.Achievements whose status is exactly Completed; New does not
	/// count. With 4 completed and an amount of 5, check stays false until a fifth one is
	/// completed.
	/// </summary>
	public override bool check()
	{
		int count = 0;
		foreach (Achievement achievement in PlayerData.Achievements)
		{
			if (achievement.Status == AchievementStatus.Completed)
				count += 1;
		}
		
		if ( count >= _amount)
			return true;
		
		return false;
	}
}

public class PowerUpLvReq: AchievementReq
{
	public PowerUpLvReq(int amount)
	{
		_amount =amount;
	}
	
	/// <summary>
	/// Counts how many of the eight upgrade tracks have reached their MaxLevel and compares that
	/// count with _amount, so the useful range is 0 to 8. An amount of 3 passes once any three
	/// tracks are maxed, and an amount above 8 can never pass.
	/// </summary>
	public override bool check()
	{
		int count = 0;
		if (PlayerData.EnergyIntLevel.CurrentLevel >= PlayerData.EnergyIntLevel.MaxLevel)
			count += 1;
		if (PlayerData.EnergyAmtLevel.CurrentLevel >= PlayerData.EnergyAmtLevel.MaxLevel)
			count += 1;
		if (PlayerData.ShieldIntLevel.CurrentLevel >= PlayerData.ShieldIntLevel.MaxLevel)
			count += 1;
		if (PlayerData.ShieldAmtLevel.CurrentLevel >= PlayerData.ShieldAmtLevel.MaxLevel)
			count += 1;
		if (PlayerData.MunchIntLevel.CurrentLevel >= PlayerData.MunchIntLevel.MaxLevel)
			count += 1;
		if (PlayerData.WarpDisLevel.CurrentLevel >= PlayerData.WarpDisLevel.MaxLevel)
			count += 1;
		if (PlayerData.JetIntLevel.CurrentLevel >= PlayerData.JetIntLevel.MaxLevel)
			count += 1;
		if (PlayerData.SplicerIntLevel.CurrentLevel >= PlayerData.SplicerIntLevel.MaxLevel)
			count += 1;
		
		if ( count >= _amount)
			return true;
		
		return false;
	}
}

public class JumpCountReq: AchievementReq
{
	public JumpCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.JumpCount >= _amount)
			return true;
		
		return false;
	}
}

public class DashCountReq: AchievementReq
{
	public DashCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.DashCount >= _amount)
			return true;
		
		return false;
	}
}

public class DeathCountReq: AchievementReq
{
	public DeathCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.DeathCount >= _amount)
			return true;
		
		return false;
	}
}

public class ReviveCountReq: AchievementReq
{
	public ReviveCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.ReviveCount >= _amount)
			return true;
		
		return false;
	}
}

public class CointCountReq: AchievementReq
{
	public CointCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.CoinCount >= _amount)
			return true;
		
		return false;
	}
}

public class CoinSpentReq: AchievementReq
{
	public CoinSpentReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.CoinSpent >= _amount)
			return true;
		
		return false;
	}
}

public class TotalCoinReq: AchievementReq
{
	public TotalCoinReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.TotalCoin >= _amount)
			return true;
		
		return false;
	}
}

public class CurrentLevelReq: AchievementReq
{
	public CurrentLevelReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.CurrentLevel >= _amount)
			return true;
		
		return false;
	}
}

public class DistanceRecordReq: AchievementReq
{
	public DistanceRecordReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.DistanceRecord >= _amount)
			return true;
		
		return false;
	}
}

public class ShieldCountReq: AchievementReq
{
	public ShieldCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.ShieldCount >= _amount)
			return true;
		
		return false;
	}
}

public class MuncherCountReq: AchievementReq
{
	public MuncherCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.MuncherCount >= _amount)
			return true;
		
		return false;
	}
}

public class WarpCountReq: AchievementReq
{
	public WarpCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.WarpCount >= _amount)
			return true;
		
		return false;
	}
}

public class PowerCountReq: AchievementReq
{
	public PowerCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.PowerCount >= _amount)
			return true;
		
		return false;
	}
}

public class JetpackCountReq: AchievementReq
{
	public JetpackCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.JetpackCount >= _amount)
			return true;
		
		return false;
	}
}

public class SplicerCountReq: AchievementReq
{
	public SplicerCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.SplicerCount >= _amount)
			return true;
		
		return false;
	}
}

public class AirDashCountReq: AchievementReq
{
	public AirDashCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.AirdashCount >= _amount)
			return true;
		
		return false;
	}
}

public class RollCountReq: AchievementReq
{
	public RollCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.RollCount >= _amount)
			return true;
		
		return false;
	}
}

/// <summary>
/// The flag-based requirements (this one, LikeReq and FollowReq) never set _amount, so Amount
/// reports 0 and check reflects only the PlayerData flag.
/// </summary>
public class RateReq: AchievementReq
{
	public RateReq ()
	{}
	
	public override bool check()
	{
		
		if ( PlayerData.RateFlag)
			return true;
		
		return false;
	}
}

public class LikeReq: AchievementReq
{
	public LikeReq ()
	{}
	
	public override bool check()
	{
		
		if ( PlayerData.LikeFlag)
			return true;
		
		return false;
	}
}

public class FollowReq: AchievementReq
{
	public FollowReq ()
	{}
	
	public override bool check()
	{
		
		if ( PlayerData.FollowFlag)
			return true;
		
		return false;
	}
}

public class CharacterCountReq: AchievementReq
{
	public CharacterCountReq(int amount)
	{
		_amount =amount;
	}
	
	/// <summary>
	/// Counts unlocked entries in CharacterDatas, so the amount is a number of unlocked characters,
	/// not an ID. CMuncherCountReq and LevelCountReq below do the same for MuncherDatas and
	/// LevelDatas.
	/// </summary>
	public override bool check()
	{
		int count = 0 ;
		foreach(CharaData data in PlayerData.CharacterDatas)
		{
			if (data.Status == ItemStatus.Unlocked)
				count += 1;
		}
		
		if ( count >= _amount)
			return true;
		
		return false;
	}
}

public class CMuncherCountReq: AchievementReq
{
	public CMuncherCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		int count = 0 ;
		foreach(MuncherData data in PlayerData.MuncherDatas)
		{
			if (data.Status == ItemStatus.Unlocked)
				count += 1;
		}
		
		if ( count >= _amount)
			return true;
		
		return false;
	}
}

public class LevelCountReq: AchievementReq
{
	public LevelCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		int count = 0 ;
		foreach(LevelData data in PlayerData.LevelDatas)
		{
			if (data.Status == ItemStatus.Unlocked)
				count += 1;
		}
		
		if ( count >= _amount)
			return true;
		
		return false;
	}
}

public class DailyChallengeCountReq: AchievementReq
{
	public DailyChallengeCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		
		if ( PlayerData.DailyCompleteCount >= _amount)
			return true;
		
		return false;
	}
}

/// <summary>
/// Here _amount holds a level index rather than a threshold. check reads that entry of
/// PlayerData.LevelDatas directly, and Amount therefore returns the index. That index must exist in
/// LevelDatas when check runs.
/// </summary>
public class MapFinishReq: AchievementReq
{
	public MapFinishReq(int id)
	{
		_amount =id;
	}
	
	public override bool check()
	{
		return (PlayerData.LevelDatas[_amount].CompleteFlag);
	}
}

public class GreenholeCountReq: AchievementReq
{
	public GreenholeCountReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		if ( PlayerData.GreenHoleCount >= _amount)
			return true;
		
		return false;
	}
}

public class GreenholeRecordReq: AchievementReq
{
	public GreenholeRecordReq(int amount)
	{
		_amount =amount;
	}
	
	public override bool check()
	{
		if ( PlayerData.GreenHoleRecord >= _amount)
			return true;
		
		return false;
	}
}

/// <summary>
/// Base for rewards. Each subclass constructor sets Type, Modifier (an amount or an ID) and the
/// Description text. getReward applies the reward to PlayerData and has no guard of its own against
/// being called twice.
/// </summary>
public abstract class AchievementReward
{
	public RewardType Type;
	public string Description;
	public int Modifier{get;protected set;}
	
	protected AchievementReward(){}
	
	public abstract void getReward();
	
}

public class CoinReward: AchievementReward
{
	 int _amount;
	
	public CoinReward(int amount)
	{
		// Tagged Biogel but credited to PlayerData.CoinCount; DailyChallenge.getReward pays Biogel
		// into the same counter.
		Type = RewardType.Biogel;
		_amount = amount;
		// Concatenating with an empty string turns the amount into its decimal text, so 250 gives
		// "250".
		Description = "" + _amount;
		Modifier = _amount;
				
	}
	public override void getReward()
	{
		PlayerData.CoinCount += _amount;
	}
}


public class DNAReward: AchievementReward
{
	int _amount;

	
	public DNAReward(int amount)
	{
		Type = RewardType.DNA;
		_amount = amount;
		Description = "" + _amount;
		Modifier = _amount;
				
	}
	public override void getReward()
	{
		PlayerData.DNACount += _amount;
	}
}

public class CharacterReward: AchievementReward
{
	int _id;
	/// <summary>
	/// The constructor uses id as a position in CharacterDatas to read the name, while getReward
	/// matches on each entry's ID field. PlayerData must therefore be loaded before construction,
	/// and the list position should equal the ID for the text to name the character that gets
	/// unlocked.
	/// </summary>
	public CharacterReward (int id)
	{
		Type = RewardType.Character;
		_id = id;
		Description = "Unlock "+  PlayerData.CharacterDatas[_id].Name;
		
		Modifier = id;
				
	}
	
	public override void getReward()
	{
		// Unlocks the first entry with a matching ID that is not already unlocked. When IDs are
		// unique, a repeat call finds nothing to change.
		foreach (CharaData data in PlayerData.CharacterDatas)
		{
			if (data.ID == _id && data.Status != ItemStatus.Unlocked)
			{
				data.Status = ItemStatus.Unlocked;
				break;
			}
		}
	}
}

public class MuncherReward: AchievementReward
{
	int _id;
	/// <summary>
	/// Same lookup rules as CharacterReward, applied to MuncherDatas.
	/// </summary>
	public MuncherReward (int id)
	{
		Type = RewardType.Muncher;
		_id = id;
		Description = "Unlock "+  PlayerData.MuncherDatas[_id].Name;
		Modifier = id;
		
	}
	
	public override void getReward()
	{
		foreach (MuncherData data in PlayerData.MuncherDatas)
		{
			if (data.ID == _id && data.Status != ItemStatus.Unlocked)
			{
				data.Status = ItemStatus.Unlocked;
				break;
			}
		}
	}
}

/// <summary>
/// Tracks progress toward one daily goal. Status moves from Uncompleted to New when progress
/// reaches MaxValue, and from New to Completed when getReward pays out; nothing in this class moves
/// it back.
/// </summary>
public class DailyChallenge
{
	public int ID{get; private set;}
	
	public DailyChallengeType ChallengeType{get; private set;}
	public int MaxValue{get; private set;}
	int _currentval;
	public int CurrentValue
	{
		get{ return _currentval;}
		set
		{
			// Clamps to MaxValue, so progress never exceeds the cap. There is no lower bound, so a
			// negative value is stored as given.
			_currentval = Mathf.Min(value, MaxValue);
		}
	}
	public DailyChallengeStatus Status{get;set;}
	public string Description{get;set;}
	
	
	public int Modifier {get;set;}
	public RewardType RwrdType{get; private set;}
	public int RwrdAmount{get; private set;}
	
	public DailyChallenge (int id, DailyChallengeType type, int maxValue,RewardType rewardType,int rewardAmount)
	{
		ID = id;
		ChallengeType = type;
		MaxValue = maxValue;
		// Assigned after MaxValue because the setter clamps against it.
		CurrentValue=0;
		RwrdType= rewardType;
		RwrdAmount = rewardAmount;
		Status=DailyChallengeStatus.Uncompleted;
		Modifier = 0;
	}
	
	/// <summary>
	/// Adds progress only while Uncompleted and below the cap. For example, with MaxValue 10 and
	/// CurrentValue 8, addValue(5) clamps to 10 and sets New, and later calls are ignored.
	/// </summary>
	public void addValue (int amount)
	{
		if (Status == (DailyChallengeStatus.Uncompleted) && CurrentValue < MaxValue)
		{
			CurrentValue += amount;
			if (CurrentValue >= MaxValue)
			{
				Status = DailyChallengeStatus.New;
			}
		}
		
	}
	
	/// <summary>
	/// Pays only a New challenge, so it pays at most once: Biogel goes into CoinCount and DNA into
	/// DNACount. Any other reward type pays nothing but still becomes Completed.
	/// </summary>
	public void getReward()
	{
		if (Status == DailyChallengeStatus.New)
		{
			if (RwrdType == RewardType.Biogel)
				PlayerData.CoinCount += RwrdAmount;
			else if (RwrdType == RewardType.DNA)
				PlayerData.DNACount += RwrdAmount;
			
			Status = DailyChallengeStatus.Completed;
		}
	}
}
