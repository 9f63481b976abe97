using UnityEngine;

/// <summary>
/// Once started, shrinks the object's scale back to 1 at m_speed a second, then stops.
/// </summary>
public class UI_SFX_SMALLER : MonoBehaviour
{
	public float m_speed = 4f;

	bool m_isStart = false;

	public void SetStart()
	{
		m_isStart = true;
	}

	void Update()
	{
		if (!m_isStart)
			return;

		transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one, m_speed * Time.deltaTime);
		if (transform.localScale == Vector3.one)
			m_isStart = false;
	}
}
