/*
 * Immutable pair of a SkillType and a float modifier, both set only by the constructor.
 */
using UnityEngine;

public class Skill{
	private SkillType _skilltype;
	public SkillType SkillType{
		get{
			return _skilltype;
		}
	}
	private float _modifier;
	public float Modifier{
		get{
			return _modifier;
		}
	}
	public Skill(SkillType type,float modifier){
		_skilltype=type;
		_modifier=modifier;
	}
}
