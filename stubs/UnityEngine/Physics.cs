// Stand-in for Unity's physics: world-space boxes (a BoxCollider's size, a MeshCollider's unit cube,
// both scaled), Rigidbody gravity and impulse, blocking contact that pushes a body out, and
// OnTriggerEnter sent once per new trigger contact. Physics.Simulate runs once a frame
// from PlayerLoop.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		protected virtual Vector3 localCenter { get { return Vector3.zero; } }
		protected virtual Vector3 localSize { get { return Vector3.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, c = localCenter, z = localSize, p = transform.position;
				return new Bounds(new Vector3(p.x + c.x * s.x, p.y + c.y * s.y, p.z + c.z * s.z),
					new Vector3(System.Math.Abs(z.x * s.x), System.Math.Abs(z.y * s.y), System.Math.Abs(z.z * s.z)));
			}
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		protected override Vector3 localCenter { get { return center; } }
		protected override Vector3 localSize { get { return size; } }
	}
	public class MeshCollider : Collider { }
	public class Collider2D : Component { public bool enabled = true; public bool isTrigger; }

	public class Rigidbody : Component
	{
		internal static readonly List<Rigidbody> s_all = new List<Rigidbody>();
		internal Vector3 m_lastPos;
		internal bool m_placed;
		public Vector3 velocity;
		public Rigidbody() { s_all.Add(this); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<KeyValuePair<Collider, Collider>> s_contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		static bool Live(Component c) { return !c.m_destroyed && !c.gameObject.m_isAsset && c.gameObject.activeInHierarchy; }

		internal static void Simulate(float dt)
		{
			Rigidbody.s_all.RemoveAll(r => r.m_destroyed || r.gameObject == null || r.gameObject.m_destroyed);
			Rigidbody[] bodies = Rigidbody.s_all.Where(r => Live(r)).ToArray();
			if (bodies.Length == 0) { s_contacts.Clear(); return; }
			Collider[] all = PlayerLoop.Roots().SelectMany(g => g.GetComponentsInChildren<Collider>()).Where(c => c.enabled).ToArray();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			foreach (Rigidbody rb in bodies)
			{
				if (!rb.m_placed) { rb.m_lastPos = rb.transform.position; rb.m_placed = true; }
				rb.velocity = rb.velocity + gravity * dt;
				rb.transform.position = rb.transform.position + rb.velocity * dt;
				Collider[] own = rb.GetComponentsInChildren<Collider>().Where(c => c.enabled).ToArray();
				Collider[] others = all.Where(c => !own.Contains(c)).ToArray();
				// Blocking boxes first, so that triggers see where the body ends up.
				foreach (Collider c in own.Where(c => !c.isTrigger))
					foreach (Collider o in others.Where(o => !o.isTrigger))
						if (Overlap(c.bounds, o.bounds)) PushOut(rb, c, o);
				foreach (Collider c in own)
					foreach (Collider o in others)
						if ((c.isTrigger || o.isTrigger) && Overlap(c.bounds, o.bounds)) Touch(c, o, now, entered);
				rb.m_lastPos = rb.transform.position;
			}
			s_contacts.Clear();
			s_contacts.UnionWith(now);
			foreach (KeyValuePair<Collider, Collider> p in entered)
			{
				if (p.Key.m_destroyed || p.Value.m_destroyed) continue;
				p.Key.gameObject.SendMessage("OnTriggerEnter", p.Value, SendMessageOptions.DontRequireReceiver);
				p.Value.gameObject.SendMessage("OnTriggerEnter", p.Key, SendMessageOptions.DontRequireReceiver);
			}
		}

		static void Touch(Collider c, Collider o, HashSet<KeyValuePair<Collider, Collider>> now, List<KeyValuePair<Collider, Collider>> entered)
		{
			KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(c, o);
			if (now.Add(pair) && !s_contacts.Contains(pair)) entered.Add(pair);
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return System.Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x && System.Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y
				&& System.Math.Abs(a.center.z - b.center.z) * 2 < a.size.z + b.size.z;
		}

		/// <summary>
		/// Moves the body out of a blocking box: up or down when it was above or below the box at the
		/// end of the last step, else sideways; the velocity into the box is dropped.
		/// </summary>
		static void PushOut(Rigidbody rb, Collider c, Collider o)
		{
			Bounds a = c.bounds, b = o.bounds;
			float was = rb.m_lastPos.y - rb.transform.position.y + a.center.y;
			Vector3 move;
			if (was - a.size.y / 2 >= b.center.y + b.size.y / 2 - 1e-4f) move = new Vector3(0, b.center.y + (a.size.y + b.size.y) / 2 - a.center.y, 0);
			else if (was + a.size.y / 2 <= b.center.y - b.size.y / 2 + 1e-4f) move = new Vector3(0, b.center.y - (a.size.y + b.size.y) / 2 - a.center.y, 0);
			else if (a.center.x < b.center.x) move = new Vector3(b.center.x - (a.size.x + b.size.x) / 2 - a.center.x, 0, 0);
			else move = new Vector3(b.center.x + (a.size.x + b.size.x) / 2 - a.center.x, 0, 0);
			rb.transform.position = rb.transform.position + move;
			if (move.y != 0 && rb.velocity.y * move.y < 0) rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
			if (move.x != 0 && rb.velocity.x * move.x < 0) rb.velocity = new Vector3(0, rb.velocity.y, rb.velocity.z);
		}
	}
}
