using UnityEngine;

/// <summary>
/// Shows one help line on its label for m_showTime seconds; the label is hidden in between.
/// </summary>
public class HelpTextBar : MonoBehaviour
{
	public UILabel m_lbText;
	public float m_showTime = 10f;

	float m_remainTime = 0f;

	void Awake()
	{
		m_lbText.gameObject.SetActive(false);
	}

	public void ShowText(string text)
	{
		m_lbText.text = text;
		m_lbText.gameObject.SetActive(true);
		m_remainTime = m_showTime;
	}

	void Update()
	{
		if (m_remainTime <= 0f)
			return;

		m_remainTime -= Time.deltaTime;
		if (m_remainTime <= 0f)
			m_lbText.gameObject.SetActive(false);
	}
}
