// Stand-in for Unity's engine (plain, not Unity rebuilt): GameObject, a named holder of components in a hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform _transform;
		internal List<Component> _components = new List<Component>();
		internal bool _active = true;
		internal bool _asset;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			EngineHost.register(this);
			_transform = (Transform)addComponent(typeof(Transform), false);
		}

		public Transform transform { get { return _transform; } }

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get { return _active && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was == activeInHierarchy) return;
			if (value) EngineHost.activate(this);
			else EngineHost.deactivate(this);
		}

		/// <summary>
		/// A second Transform is simply added here, whereas Unity refuses to add one and returns
		/// null.
		/// </summary>
		public T AddComponent<T>() where T : Component { return (T)addComponent(typeof(T), true); }

		/// <summary>Adds a component (its required ones first); with awaken, Awake and OnEnable run at once when
		/// the object is an active scene object and no builder is running.</summary>
		internal Component addComponent(Type type, bool awaken)
		{
			// Only the first type named by each RequireComponent is added here; Unity also adds
			// its second and third.
			if (awaken)
				foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
					if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) addComponent(req.m_Type0, true);
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !_asset) EngineHost._behaviours.Add(mb);
			if (awaken && mb != null && activeInHierarchy) EngineHost.awaken(mb);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in _components)
				if (c is T) found.Add((T)c);
			return found.ToArray();
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	}
}
