using UnityEngine;

/// <summary>
/// Game time scaled by m_speedRate alongside unscaled real time, plus a saved running total of real
/// time.
/// </summary>
public	static class	PlayTime {
	private static float m_speedRate = 1f;
	private static long	m_totalRealPlayTime = 0;
	private static float	m_playTime = 0f;
	private static float	m_realPlayTime = 0f;
	private static float	m_lastPlayTime = 0f;

	public	static void	Init() {
		m_playTime = 0f;
		m_realPlayTime = 0f;
		// Reads the total saved under "TotalRealPlayTime", which SaveTime stores as a string.
		SaveTool.PlayerPrefsGet( "TotalRealPlayTime", out m_totalRealPlayTime );
	}

	public	static void	Update() {
		m_realPlayTime += Time.deltaTime;
		m_playTime += Time.deltaTime * m_speedRate;
		CSingleton<TimerManager>.Instance.Update();

		if( m_lastPlayTime >= m_playTime + 1f ) {
			m_lastPlayTime = m_playTime;
			// Adds the whole session real time, truncated to seconds, each time this runs.
			m_totalRealPlayTime += (int)m_realPlayTime;
			SaveTime();
		}
	}

	static void SaveTime() {
		PlayerPrefs.SetString( "TotalRealPlayTime", m_totalRealPlayTime.ToString() );
	}

	public	static float	GetPlayTime() {
		return m_playTime;
	}
	public	static float	GetRealPlayTime() {
		return m_realPlayTime;
	}
	public	static long	GetTotalPlayTime() {
		return m_totalRealPlayTime;
	}
	public	static float	GetPlayDeltaTime() {
		return Time.deltaTime * m_speedRate;
	}
}
