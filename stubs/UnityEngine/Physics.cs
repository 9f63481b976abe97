// Stand-in for Unity's physics types: plain holders of what the code sets. Physics.Simulate runs
// once a frame from PlayerLoop.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public class MeshCollider : Collider { }
	public class Collider2D : Component { public bool enabled = true; public bool isTrigger; }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.deltaTime);
		}
	}

	public static class Physics
	{
		internal static void Simulate(float dt) { }
	}
}
