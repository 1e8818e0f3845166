// Stand-in for Unity's engine (plain, not Unity rebuilt): Transform, local position/rotation/scale composed through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Parent links and local position, rotation and scale, turned into world values by walking up
	/// the parents; changing the parent keeps the world pose and activates or deactivates the
	/// object when its active state in the hierarchy changes.
	/// </summary>
	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent == value) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool was = _gameObject.activeInHierarchy;
				if (_parent != null) _parent._children.Remove(this);
				_parent = null;
				if (value != null) attach(value);
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
				if (was == _gameObject.activeInHierarchy) return;
				if (was) EngineHost.deactivate(_gameObject);
				else EngineHost.activate(_gameObject);
			}
		}

		internal void attach(Transform parent)
		{
			_parent = parent;
			parent._children.Add(this);
		}

		private static float div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public int childCount { get { return _children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return _children[index]; }

		/// <summary>The direct child of that name, or null.</summary>
		public Transform FindChild(string name)
		{
			foreach (Transform t in _children)
				if (t.name == name) return t;
			return null;
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.transformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.inverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>Rotates by euler degrees in self space.</summary>
		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		private Vector3 transformPoint(Vector3 p)
		{
			Vector3 w = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? w : _parent.transformPoint(w);
		}

		private Vector3 inverseTransformPoint(Vector3 w)
		{
			Vector3 p = _parent == null ? w : _parent.inverseTransformPoint(w);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(div(p.x, localScale.x), div(p.y, localScale.y), div(p.z, localScale.z));
		}
	}
}
