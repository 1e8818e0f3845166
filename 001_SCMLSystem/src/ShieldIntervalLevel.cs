/*
 * Keeps the shield-interval upgrade level between 1 and 5 and writes 4+2*level to
 * StatePlayer.ShieldInterval.BaseValue, so level 4 gives 12. The next-level cost rises through
 * 650, 1500, 3500 and 8000, then becomes 999999 at level 5.
 */
using UnityEngine;

public class ShieldIntervalLevel : PowerUpLevel{
	public ShieldIntervalLevel(){
		_currentlv=1;
		_maxlv=5;
		setLevel(_currentlv);
	}
	public override void setLevel(int value){
		_currentlv=Mathf.Clamp(value,1,_maxlv);
		StatePlayer.ShieldInterval.BaseValue=4+2*_currentlv;
		setNextCoin();
	}
	public override float getValue(int level){
		float ret=-1;
		if(level <= _maxlv){
			ret=4+2*level;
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
		case 3:
			_nextcoin=3500;
			break;
		case 4:
			_nextcoin=8000;
			break;
		default:
			_nextcoin=999999;
			break;
		}
	}
}
