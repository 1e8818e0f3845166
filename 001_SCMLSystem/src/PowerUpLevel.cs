/*
 * Base for upgrade tracks: each subclass keeps its current level, level cap and next-level cost in
 * these fields, and its setLevel updates them together.
 */
using UnityEngine;

public abstract class PowerUpLevel{
	protected int _currentlv;
	public int CurrentLevel{
		get{
			return _currentlv;
		}
	}
	protected int _maxlv;
	public int MaxLevel{
		get{
			return _maxlv;
		}
	}
	protected int _nextcoin;
	public int NextCoin{
		get{
			return _nextcoin;
		}
	}
	public abstract void setLevel(int value);
	public abstract float getValue(int level);
	protected abstract void setNextCoin();
}
