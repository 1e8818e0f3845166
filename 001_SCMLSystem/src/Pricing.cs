/*
 * Immutable pair of a PriceType and an integer amount, both set by the constructor.
 */
using UnityEngine;

public class Pricing{
	private int _amount;
	public int Amount{
		get{
			return _amount;
		}
	}
	private PriceType _type;
	public PriceType Type{
		get{
			return _type;
		}
	}
	public Pricing(PriceType type,int amount){
		_type=type;
		_amount=amount;
	}
}
