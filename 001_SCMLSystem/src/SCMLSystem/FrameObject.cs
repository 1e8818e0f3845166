/*
 * Holds one sprite object's state in one key frame: position, pivot Origin, scale, angle, alpha,
 * size, parent bone and spin. It also carries the folder and file IDs that pick its sprite from
 * the loaded lists. AnimationSprite tweens and draws copies made by Clone, and uses FolderID and
 * FileID only at key changes. Name, FolderID and FileID have no setters, so after construction
 * only Clone's initializer writes them.
 */
using UnityEngine;

namespace SCMLSystem
{
	public class FrameObject
	{
		int _id;
		Vector3 _localpos;
		Vector3 _origin;
		Vector2 _localscale;
		float _localangle;
		int _fileid;
		int _folderid;
		int _parentid;
		int _spin;
		string _name;
		float _alpha;
		float _width;
		float _height;
		
		/// <summary>
		/// Scale starts at zero, unlike FrameBone's (1, 1), so an object whose scale is never set
		/// is drawn at zero size. ParentID -1 means no parent bone, and alpha starts fully opaque
		/// at 1.
		/// </summary>
		public FrameObject(int id, int folderID, int fileID, string name)
		{
			_id = id;
			_name = name;
			_localpos = Vector3.zero;
			_origin = Vector2.zero;
			_localscale = Vector2.zero;
			_folderid = folderID;
			_localangle = 0;
			_fileid = fileID;
			_parentid = -1;
			_spin = 1;
			_alpha = 1;
			_width = 0.0f;
			_height = 0.0f;
		}
		
		#region Getter/Setter
		public int ID
		{
			get{return _id;}
		}
		
		public string Name
		{
			get{return _name;}
		}
		
		public Vector3 LocalPosition
		{
			get{return _localpos;}
			set{_localpos = value;}
		}

		public Vector3 Origin
		{
			get{return _origin;}
			set{_origin = value;}
		}
		
		public Vector2 LocalScale
		{
			get { return _localscale;}
			set { _localscale = value;}
		}
		
		public float LocalAngle
		{
			get { return _localangle;}
			set { _localangle = value;}
		}
		
		public int FolderID
		{
			get { return _folderid;}
		}
		
		public int FileID
		{
			get { return _fileid;}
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
		
		public float Alpha
		{
			get{return _alpha;}
			set{_alpha = value;}
		}
		
		public float Width
		{
			get{return _width;}
			set{_width = value;}
		}
		
		public float Height
		{
			get{return _height;}
			set{_height = value;}
		}
		#endregion
		
		public FrameObject Clone()
		{
			return new FrameObject(_id, _folderid, _fileid, _name)
			{_localpos = _localpos, 
			 _origin = _origin,
			 _localscale = _localscale,
			 _localangle = _localangle,
			 _folderid = _folderid,
			 _fileid = _fileid,
			 _name = _name,
			 _parentid = _parentid,
			 _spin = _spin,
			 _alpha = _alpha,
			 _width = _width,
			 _height = _height};
		}
	}
}
