/*
 * Keeps the game clock. Update, called once per frame, adds the frame time to real and
 * speed-scaled play time and ticks the TimerManager. About once per second of play time it folds
 * whole elapsed seconds into a lifetime total saved in PlayerPrefs. Init resets the session
 * counters and loads that total.
 */
using UnityEngine;

public	static class	PlayTime {
	private static float m_speedRate = 1f;
	private static long	m_totalRealPlayTime = 0;
	private static float	m_playTime = 0f;
	private static float	m_realPlayTime = 0f;
	private static float	m_lastPlayTime = 0f;
	private static float	m_savedRealPlayTime = 0f;

	public	static void	Init() {
		m_playTime = 0f;
		m_realPlayTime = 0f;
		m_lastPlayTime = 0f;
		m_savedRealPlayTime = 0f;
		SaveTool.PlayerPrefsGet( "TotalRealPlayTime", out m_totalRealPlayTime );
	}

	public	static void	Update() {
		m_realPlayTime += Time.deltaTime;
		m_playTime += Time.deltaTime * m_speedRate;
		CSingleton<TimerManager>.Instance.Update();

		if( m_playTime >= m_lastPlayTime + 1f ) {
			m_lastPlayTime = m_playTime;
			// Adds the whole seconds of real time elapsed since the last save, keeping the remainder.
			int elapsed = (int)( m_realPlayTime - m_savedRealPlayTime );
			m_totalRealPlayTime += elapsed;
			// With 3.7 real and 2.0 saved seconds, elapsed is 1, so the total grows by 1, the
			// saved mark becomes 3.0, and 0.7 carries over.
			m_savedRealPlayTime += elapsed;
			SaveTime();
		}
	}

	static void SaveTime() {
		// Stored as a string because PlayerPrefs has no setter for long.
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
