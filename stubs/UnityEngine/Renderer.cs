// Stand-in for Unity's engine (plain, not Unity rebuilt): renderers and materials holding their values, no pixels.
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
		internal readonly Renderer _owner;

		public Material() { }

		internal Material(Material source, Renderer owner)
		{
			name = source.name + " (Instance)";
			color = source.color;
			_owner = owner;
		}

		/// <summary>Shader properties draw nothing here.</summary>
		public void SetFloat(string name, float value) { }
	}
}
