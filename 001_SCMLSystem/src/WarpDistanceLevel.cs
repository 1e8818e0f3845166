/*
 * Keeps the warp-distance upgrade level between 1 and 6 and writes 4+2*level (6 to 16) to
 * StatePlayer.WarpDistance.BaseValue. WarpSpawnManager reads that stat's Value as its number of
 * warp blocks. The next-level cost rises to 12500, then becomes 999999 at level 6.
 */
using UnityEngine;

public class WarpDistanceLevel : PowerUpLevel{
	public WarpDistanceLevel(){
		_currentlv=1;
		_maxlv=6;
		setLevel(_currentlv);
	}
	public override void setLevel(int value){
		_currentlv=Mathf.Clamp(value,1,_maxlv);
		StatePlayer.WarpDistance.BaseValue=4+2*_currentlv;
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
		case 5:
			_nextcoin=12500;
			break;
		default:
			_nextcoin=999999;
			break;
		}
	}
}
