// Stand-in for Unity's engine (plain, not Unity rebuilt): renderers and materials holding their values, no pixels.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		private Material _material;

		/// <summary>The material shared with clones.</summary>
		public Material sharedMaterial
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}

		/// <summary>This renderer's own copy of its material, made on first read.</summary>
		public Material material
		{
			get
			{
				if (_material == null || _material._owner != this) _material = new Material(sharedMaterial, this);
				return _material;
			}
			set { _material = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		internal readonly Renderer _owner;

		public Material() { }

		internal Material(Material source, Renderer owner)
		{
			name = source.name + " (Instance)";
			color = source.color;
			_floats = new Dictionary<string, float>(source._floats);
			_owner = owner;
		}

		public void SetFloat(string name, float value) { _floats[name] = value; }

		public float GetFloat(string name)
		{
			float value;
			return _floats.TryGetValue(name, out value) ? value : 0f;
		}
	}
}
