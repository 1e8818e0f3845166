/*
 * Keeps the energy-interval upgrade level between 1 and 5 and writes 4+2*level to
 * StatePlayer.EnergyInterval.BaseValue, giving 6 at level 1 up to 14 at level 5. It then updates
 * the next-level cost, which becomes 999999 at the top level.
 */
using UnityEngine;

public class EnergyIntervalLevel : PowerUpLevel{
	public EnergyIntervalLevel(){
		_currentlv=1;
		_maxlv=5;
		setLevel(_currentlv);
	}
	public override void setLevel(int value){
		_currentlv=Mathf.Clamp(value,1,_maxlv);
		StatePlayer.EnergyInterval.BaseValue=4+2*_currentlv;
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
