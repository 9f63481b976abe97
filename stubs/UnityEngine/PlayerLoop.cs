// Stand-in for the Unity player's frame loop: the host (or a test) calls Tick(dt) once a frame.
// Start before a behaviour's first Update, Update, coroutines, LateUpdate, then the frame's
// Destroy calls (OnDestroy) and a pending scene load, as Unity orders them; at the player's end
// (Application.Quit), OnApplicationPause(true) and OnApplicationQuit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		internal static string s_pendingScene;

		internal static void AddRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }
		public static IEnumerable<GameObject> Roots() { return s_roots.Where(g => !g.m_destroyed).ToArray(); }

		/// <summary>Awake (then OnEnable) for the behaviours that just became active: children first.</summary>
		internal static void Activate(GameObject go)
		{
			if (go.m_isAsset || !go.activeInHierarchy) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			CollectPostOrder(go, list);
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_destroyed || !mb.gameObject.activeInHierarchy) continue;
				if (!mb.m_awoken)
				{
					mb.m_awoken = true;
					s_behaviours.Add(mb);
					mb.InvokeMessage("Awake", null);
				}
				if (mb.enabled && !mb.m_destroyed) mb.InvokeMessage("OnEnable", null);
			}
		}
		static void CollectPostOrder(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.m_activeSelf) return;
			foreach (Transform child in go.transform.m_children.ToArray()) CollectPostOrder(child.gameObject, list);
			list.AddRange(go.m_components.OfType<MonoBehaviour>());
		}
		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
				if (mb.m_awoken && mb.enabled) mb.InvokeMessage("OnDisable", null);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		public static void Tick(float dt)
		{
			Time.Advance(dt);
			MonoBehaviour[] frame = s_behaviours.ToArray();
			foreach (MonoBehaviour mb in frame)
				if (Runs(mb) && !mb.m_started) { mb.m_started = true; mb.InvokeMessage("Start", null); }
			foreach (MonoBehaviour mb in frame)
				if (Runs(mb) && mb.m_started) mb.InvokeMessage("FixedUpdate", null);
			Physics.Simulate(dt);
			foreach (MonoBehaviour mb in frame)
				if (Runs(mb) && mb.m_started) mb.InvokeMessage("Update", null);
			foreach (MonoBehaviour mb in frame)
				foreach (Coroutine co in mb.m_coroutines.ToArray())
					if (Runs(mb)) Step(co);
			foreach (MonoBehaviour mb in frame)
				if (Runs(mb) && mb.m_started) mb.InvokeMessage("LateUpdate", null);
			EndOfFrame();
		}

		/// <summary>Runs the frame's deferred Destroy calls, then a scene load asked for this frame.</summary>
		public static void EndOfFrame()
		{
			while (s_destroyQueue.Count > 0)
			{
				Object[] queue = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			if (s_pendingScene != null)
			{
				string scene = s_pendingScene;
				s_pendingScene = null;
				SceneManagement.SceneManager.Build(scene);
			}
		}

		/// <summary>Resumes a coroutine whose wait is over; nested coroutines run to their end first.</summary>
		internal static void Step(Coroutine co)
		{
			while (!co.m_done)
			{
				object wait = co.m_current;
				if (wait is WaitForSeconds w && Time.time < w.m_until) return;
				if (wait is Coroutine inner && !inner.m_done) return;
				if (wait is WWW www && !www.isDone) return;
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.m_done = true; co.m_owner.m_coroutines.Remove(co); return; }
				if (!more)
				{
					co.m_stack.Pop();
					co.m_current = null;
					if (co.m_stack.Count == 0) { co.m_done = true; co.m_owner.m_coroutines.Remove(co); }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.m_stack.Push(nested); co.m_current = null; continue; }
				if (y is WaitForSeconds ws) ws.m_until = Time.time + ws.m_seconds;
				co.m_current = y;
				return;
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			if ((object)obj == null || obj.m_destroyed) return;
			if (!s_destroyQueue.Contains(obj)) s_destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c == null) { obj.m_destroyed = true; return; }
				c.m_gameObject.m_components.Remove(c);
				Kill(c);
				return;
			}
			foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.m_components.ToArray()) Kill(c);
			go.m_destroyed = true;
			if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
			s_roots.Remove(go);
		}
		static void Kill(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_awoken && !c.m_destroyed)
			{
				mb.StopAllCoroutines();
				mb.InvokeMessage("OnDestroy", null);
			}
			c.m_destroyed = true;
			if (mb != null) s_behaviours.Remove(mb);
		}

		/// <summary>The player's end (Application.Quit, the host's input over): OnApplicationPause(true), then OnApplicationQuit, to every live behaviour.</summary>
		internal static void Quit()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed) mb.InvokeMessage("OnApplicationPause", true);
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed) mb.InvokeMessage("OnApplicationQuit", null);
		}

		/// <summary>Drops every object without messages and restarts the clock: a new player, for a test.</summary>
		public static void Reset()
		{
			foreach (GameObject root in s_roots.ToArray()) root.m_destroyed = true;
			s_roots.Clear(); s_behaviours.Clear(); s_destroyQueue.Clear(); s_pendingScene = null;
			Time.Reset();
		}

		/// <summary>Ends every object but those kept by DontDestroyOnLoad, as a scene change does.</summary>
		internal static void UnloadScene()
		{
			foreach (GameObject root in s_roots.ToArray())
				if (!root.m_keepOnLoad) DestroyNow(root);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get { return time; } }
		internal static void Advance(float dt) { deltaTime = dt; time += dt; }
		internal static void Reset() { deltaTime = time = 0; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		internal float m_until;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// No scene files exist: a scene is built by its root script, the MonoBehaviour named after the
	/// scene's last path segment with "Root" appended (GameScene: GameSceneRoot), on a new object.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { PlayerLoop.s_pendingScene = sceneName; }
		internal static void Build(string sceneName)
		{
			PlayerLoop.UnloadScene();
			string name = sceneName.Substring(sceneName.LastIndexOf('/') + 1);
			Type root = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name + "Root")).FirstOrDefault(t => t != null);
			if (root == null) throw new ArgumentException("No root script for scene " + sceneName);
			new GameObject(name).AddComponent(root);
		}
		/// <summary>Loads the scene at once (the host's and a test's start).</summary>
		public static void LoadSceneNow(string sceneName) { LoadScene(sceneName); PlayerLoop.EndOfFrame(); }
	}
}
