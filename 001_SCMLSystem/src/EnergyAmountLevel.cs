/*
 * Keeps the energy-amount upgrade level between 1 and 4 and looks up its value in a fixed table.
 * It writes that value to StatePlayer.EnergyAmount.BaseValue and updates the cost of the next
 * level; getValue reads the same table without changing any state.
 */
using UnityEngine;

public class EnergyAmountLevel : PowerUpLevel{
	public EnergyAmountLevel(){
		_currentlv=1;
		_maxlv=4;
		setLevel(_currentlv);
	}
	public override void setLevel(int value){
		_currentlv=Mathf.Clamp(value,1,_maxlv);
		float amount=4.6f;
		switch(_currentlv){
		case 1:
			amount=4.6f;
			break;
		case 2:
			amount=5.6f;
			break;
		case 3:
			amount=7.2f;
			break;
		case 4:
			amount=10;
			break;
		default:
			break;
		}
		StatePlayer.EnergyAmount.BaseValue=amount;
		setNextCoin();
	}
	public override float getValue(int level){
		float ret=-1;
		// Levels of zero or below pass this check but match no case, so they return -1 just like
		// levels above four.
		if(level <= _maxlv){
			switch(level){
			case 1:
				ret=4.6f;
				break;
			case 2:
				ret=5.6f;
				break;
			case 3:
				ret=7.2f;
				break;
			case 4:
				ret=10;
				break;
			default:
				break;
			}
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
		default:
			_nextcoin=999999;
			break;
		}
	}
}
