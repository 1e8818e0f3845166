/*
 * Keeps the shield upgrade level between 1 and 3 and stores the level itself in
 * StatePlayer.MaxShield.BaseValue. The next-level cost is 650, then 1500, then 999999 once level 3
 * is reached.
 */
using UnityEngine;

public class ShieldAmountLevel : PowerUpLevel{
	public ShieldAmountLevel(){
		_currentlv=1;
		_maxlv=3;
		setLevel(_currentlv);
	}
	public override void setLevel(int value){
		_currentlv=Mathf.Clamp(value,1,_maxlv);
		StatePlayer.MaxShield.BaseValue=_currentlv;
		setNextCoin();
	}
	public override float getValue(int level){
		float ret=-1;
		if(level <= _maxlv){
			ret=level;
		}
		return ret;
	}
	protected override void setNextCoin(){
		switch(_currentlv){
		case 1:
			_nextcoin=650;
			break;
		case 2:
			_nextcoin=1500;
			break;
		default:
			_nextcoin=999999;
			break;
		}
	}
}
