// Stand-in for UnityEngine.Events: a UnityEvent holds persistent calls (a prefab description
// writes them as {"m_calls": ["#path:Method"]}).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	[Serializable]
	public class PersistentCall
	{
		[SerializeField] MonoBehaviour m_target;
		[SerializeField] string m_methodName;
		public PersistentCall(MonoBehaviour target, string methodName) { m_target = target; m_methodName = methodName; }
		PersistentCall() { }
		public void Invoke()
		{
			if (m_target == null) return;
			// Finds only public parameterless methods; Unity's persistent calls can also pass one
			// argument.
			m_target.GetType().GetMethod(m_methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null).Invoke(m_target, null);
		}
	}

	[Serializable]
	public class UnityEvent
	{
		[SerializeField] List<PersistentCall> m_calls = new List<PersistentCall>();
		public void Invoke() { foreach (PersistentCall c in m_calls.ToArray()) c.Invoke(); }
	}
}
