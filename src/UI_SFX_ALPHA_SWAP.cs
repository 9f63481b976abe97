using UnityEngine;

/// <summary>
/// Fades the widget on this object in and out in turn, m_fadeTime seconds each way; while
/// m_isForceStop is set it stays hidden and starts again from hidden.
/// </summary>
public class UI_SFX_ALPHA_SWAP : MonoBehaviour
{
	public float m_fadeTime = 2.5f;
	public bool m_isForceStop = false;

	UIWidget m_widget;
	float m_direction = 1f;

	void Awake()
	{
		m_widget = GetComponent<UIWidget>();
		m_widget.alpha = 0f;
	}

	void Update()
	{
		if (m_isForceStop)
		{
			m_widget.alpha = 0f;
			m_direction = 1f;
			return;
		}

		float alpha = m_widget.alpha + m_direction * Time.deltaTime / m_fadeTime;
		if (alpha >= 1f || alpha <= 0f)
			m_direction = -m_direction;
		m_widget.alpha = Mathf.Clamp01(alpha);
	}
}
