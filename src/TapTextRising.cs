/*
 * Waits each frame for its TweenAlpha to reach the end value, then calls an optional end callback
 * with the stored object and destroys its own game object.
 */
using UnityEngine;

public class TapTextRising : MonoBehaviour {

	public TweenAlpha m_tweenAlpha;

	public delegate void OnEndEvent(object obj);
	private OnEndEvent m_endEvent = null;
	private object m_endEventObj = null;

	public void Awake()
	{
	}

	public void SetEndEvent(OnEndEvent endEvent, object obj = null)
	{
		m_endEvent = endEvent;
		m_endEventObj = obj;
	}

	public void Update()
	{
		// The exact comparison with `to` relies on the tween landing on its end value. The
		// callback runs before Destroy, in the same frame.
		if (m_tweenAlpha.value == m_tweenAlpha.to)
		{
			if( m_endEvent != null )
			{
				m_endEvent(this.m_endEventObj);
			}

			Destroy(this.gameObject);
		}
	}
}
