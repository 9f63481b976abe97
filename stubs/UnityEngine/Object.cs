// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain hierarchy with the messages Unity sends, driven by PlayerLoop. Only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;
		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && m_destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { PlayerLoop.QueueDestroy(obj); }
		public static void DestroyImmediate(Object obj) { PlayerLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Prefab.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Prefab.Clone(original, null);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position; t.rotation = rotation;
			return copy;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isAsset;
		internal bool m_keepOnLoad;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			m_isAsset = isAsset;
			Transform t = new Transform();
			t.m_gameObject = this;
			m_components.Add(t);
			if (!isAsset) PlayerLoop.AddRoot(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.m_activeSelf) return false;
				return !m_isAsset;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (!was && activeInHierarchy) PlayerLoop.Activate(this);
			else if (was && !activeInHierarchy) PlayerLoop.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (activeInHierarchy) PlayerLoop.Activate(this);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() { return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray(); }
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		public void GetComponentsInChildren<T>(List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(false)); }
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.m_activeSelf) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.m_children.ToArray())
				Collect(child.gameObject, includeInactive, list);
		}

		/// <summary>Unity's Find: an active object by name, or by a path of names from a root.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject root in PlayerLoop.Roots())
			{
				GameObject hit = name.Contains("/") ? FindPath(root, parts, 0) : FindByName(root, name);
				if (hit != null) return hit;
			}
			return null;
		}
		static GameObject FindByName(GameObject go, string name)
		{
			if (!go.m_activeSelf || go.m_destroyed) return null;
			if (go.name == name) return go;
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				GameObject hit = FindByName(child.gameObject, name);
				if (hit != null) return hit;
			}
			return null;
		}
		static GameObject FindPath(GameObject go, string[] parts, int i)
		{
			if (!go.m_activeSelf || go.name != parts[i]) return null;
			if (i == parts.Length - 1) return go;
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				GameObject hit = FindPath(child.gameObject, parts, i + 1);
				if (hit != null) return hit;
			}
			return null;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || c.m_destroyed) continue;
				received |= mb.InvokeMessage(methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && m_gameObject != null && m_gameObject.activeInHierarchy && mb.m_awoken)
					mb.InvokeMessage(value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour m_owner;
		internal object m_current;
		internal bool m_done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_stack.Push(routine); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

		internal MethodInfo FindMessage(string name)
		{
			(Type, string) key = (GetType(), name);
			MethodInfo found;
			if (s_messages.TryGetValue(key, out found)) return found;
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			s_messages[key] = found;
			return found;
		}

		/// <summary>Calls a Unity/NGUI message on this behaviour; true when it has one. An exception is logged, as Unity does.</summary>
		internal bool InvokeMessage(string name, object value)
		{
			MethodInfo m = FindMessage(name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator routine) StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			m_coroutines.Add(co);
			PlayerLoop.Step(co);
			return co;
		}
		public void StopAllCoroutines() { foreach (Coroutine co in m_coroutines) co.m_done = true; m_coroutines.Clear(); }
	}
}
