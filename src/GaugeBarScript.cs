using UnityEngine;

/// <summary>
/// Shows cur of max as the fill of a progress bar (empty while max is 0) and as "cur/max" text.
/// </summary>
public class GaugeBarScript : MonoBehaviour
{
	public UIProgressBar m_progressBar;
	public UILabel m_lbNum;

	public void UpdateNum(long cur, long max)
	{
		if (m_progressBar != null)
			m_progressBar.value = (max > 0) ? Mathf.Clamp01((float)cur / max) : 0f;

		if (m_lbNum != null)
			m_lbNum.text = StringTool.GetCommaNum(cur) + "/" + StringTool.GetCommaNum(max);
	}
}
