// Stand-in for Unity's engine (plain, not Unity rebuilt): a 2D rigid body moved by Physics2D.Simulate.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public bool isKinematic;
		public float mass = 1f;

		/// <summary>The transform's position (z kept when set).</summary>
		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>Unity's default force mode over one fixed step of 0.02 s.</summary>
		public void AddForce(Vector2 force) { velocity = velocity + force * (0.02f / mass); }
	}
}
