// Stand-in for DOTween's DOTweenAnimation component (DG.Tweening): a played tween runs for
// `duration` seconds of game time (after `delay`) and then invokes onComplete. Values are only held,
// nothing is moved: the callers (coin fly, object shake) read nothing back but the completion.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
	public abstract class ABSAnimationComponent : MonoBehaviour
	{
		public float duration = 1f;
		public float delay;
		public bool autoPlay = true;
		public UnityEvent onComplete = new UnityEvent();
		float m_elapsed = -1f;

		void Start() { if (autoPlay) DORestart(); }
		void Update()
		{
			if (m_elapsed < 0f) return;
			m_elapsed += Time.deltaTime;
			if (m_elapsed < delay + duration) return;
			m_elapsed = -1f;
			onComplete.Invoke();
		}
		public void DORestart(bool fromHere = false) { m_elapsed = 0f; }
		public void DORewind() { m_elapsed = -1f; }
	}

	public class DOTweenAnimation : ABSAnimationComponent
	{
		public Vector3 endValueV3;
		public Transform endValueTransform;
		public void CreateTween() { }
	}
}
