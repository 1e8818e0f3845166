/*
 * Holds one bone's pose in one key frame: position, local and absolute scale, angle, parent bone
 * index, and the spin direction used when tweening rotation. AnimationSprite tweens and draws
 * copies made by Clone. Every field is a value type or a string, so a clone shares no changeable
 * state with its source.
 */
using UnityEngine;

namespace SCMLSystem
{
	public class FrameBone
	{
		#region Private Properties
		int _id;
		string _name;
		Vector3 _localpos;
		Vector2 _localscale;
		Vector2 _absscale;
		float _localangle;
		int _parentid;
		int _spin;
		#endregion
		
		#region Constructor
		/// <summary>
		/// Defaults are unit scales, angle 0, ParentID -1 (parented to the sprite's own transform)
		/// and Spin 1 (rising-angle tween).
		/// </summary>
		public FrameBone(int id)
		{
			_id = id;
			_name = string.Empty;
			_localpos = Vector3.zero;
			_localscale = new Vector2(1,1);
			_absscale = new Vector2(1,1);
			_localangle = 0.0f;
			_parentid = -1;
			_spin = 1;
		}

		public FrameBone(int id, string name)
		{
			_id = id;
			_name = name;
			_localpos = Vector3.zero;
			_localscale = new Vector2(1,1);
			_absscale = new Vector2(1,1);
			_localangle = 0.0f;
			_parentid = -1;
			_spin = 1;
		}
		#endregion
		
		#region Getter/Setter
		public int ID
		{
			get{return _id;}
		}
		
		public string Name
		{
			get{return _name;}
			set{_name = value;}
		}
		
		public Vector3 LocalPosition
		{
			get{return _localpos;}
			set{_localpos = value;}
		}
		
		public Vector2 LocalScale
		{
			get { return _localscale;}
			set { _localscale = value;}
		}

		public Vector2 AbsScale
		{
			get { return _absscale;}
			set { _absscale = value;}
		}
		
		public float LocalAngle
		{
			get { return _localangle;}
			set { _localangle = value;}
		}
		
		public int ParentID
		{
			get { return _parentid;}
			set{_parentid = value;}
		}

		public int Spin
		{
			get{return _spin;}
			set{_spin = value;}
		}
		#endregion

		public FrameBone Clone()
		{
			return new FrameBone(_id)
			{Name = _name, ParentID = _parentid, Spin = _spin,
				LocalPosition = _localpos,
				LocalScale = _localscale,
				_absscale = _absscale,
				LocalAngle = _localangle};
		}
	}
}
