// Stand-in for Unity's engine (plain, not Unity rebuilt): the base of every engine object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of the engine objects: ids come from a counter, a destroyed object compares equal to
	/// null, and Instantiate copies a GameObject tree, then copies its components' fields with
	/// references re-pointed into the copy.
	/// </summary>
	public class Object
	{
		private static int _nextid;
		internal int _id = ++_nextid;
		internal bool _destroyed;
		private string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		public int GetInstanceID() { return _id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other) { return this == other as Object; }

		public override int GetHashCode() { return _id; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool anull = !a, bnull = !b;
			if (anull || bnull) return anull && bnull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>Removes obj at the end of the frame (a GameObject with its children).</summary>
		public static void Destroy(Object obj)
		{
			if (obj) EngineHost.queueDestroy(obj);
		}

		public static Object Instantiate(Object original) { return clone(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return clone(original, true, position, rotation);
		}

		#region cloning
		private static Object clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject;
			if (original is Component) source = ((Component)original).gameObject;
			if (source == null)
			{
				// Unity names a copied non-GameObject object name(Clone) and copies its serialized
				// fields, while this stub keeps the name and makes a shallow copy whose reference
				// fields point at the same objects.
				Object copy = (Object)original.MemberwiseClone();
				copy._id = ++_nextid;
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			EngineHost._defer++;
			GameObject root;
			try
			{
				root = cloneTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) copyFields((Component)pair.Key, (Component)pair.Value, map);
				root.name = source.name + "(Clone)";
				Transform t = root.transform;
				t.position = place ? position : source.transform.position;
				t.rotation = place ? rotation : source.transform.rotation;
			}
			finally { EngineHost._defer--; }
			EngineHost.activate(root);
			return map[original];
		}

		private static GameObject cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go._active = src._active;
			Transform t = go.transform;
			map[src.transform] = t;
			if (parent != null) t.attach(parent);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Component c in src._components)
				if (!(c is Transform) && !c._destroyed)
					map[c] = go.addComponent(c.GetType(), false);
			foreach (Transform child in src.transform._children)
				if (!child._destroyed) cloneTree(child.gameObject, t, map);
			return go;
		}

		private static readonly Assembly _engine = typeof(Object).Assembly;

		private static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour) ((Behaviour)dst)._enabled = ((Behaviour)src)._enabled;
			for (Type type = src.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				bool engine = type.Assembly == _engine;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !serialized(f)) continue;
					object value = copyValue(f.GetValue(src), map, engine);
					if (value != Skip) f.SetValue(dst, value);
				}
			}
		}

		private static bool serialized(FieldInfo f)
		{
			// Only public fields count here; Unity also copies non-public fields marked
			// SerializeField, which this stub leaves at the clone's own values.
			return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && f.IsPublic;
		}

		private static readonly object Skip = new object();

		/// <summary>The copy of a field value: engine objects re-pointed into the clone, lists and arrays deep-copied.
		/// Skip when Unity would not serialize the value (the clone keeps its own).</summary>
		private static object copyValue(object value, Dictionary<Object, Object> map, bool engine)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsValueType || value is string) return value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object item = copyValue(array.GetValue(i), map, engine);
					copy.SetValue(item == Skip ? null : item, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object c = copyValue(item, map, engine);
					list.Add(c == Skip ? null : c);
				}
				return list;
			}
			if (engine && value is IDictionary)
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)value) dict[e.Key] = copyValue(e.Value, map, engine);
				return dict;
			}
			if (engine) return value;
			if (!type.IsDefined(typeof(SerializableAttribute), false)) return Skip;
			object obj = Activator.CreateInstance(type, true);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (serialized(f))
					{
						object c = copyValue(f.GetValue(value), map, false);
						if (c != Skip) f.SetValue(obj, c);
					}
			return obj;
		}
		#endregion
	}
}
