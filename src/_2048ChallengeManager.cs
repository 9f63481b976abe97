using System.Collections.Generic;

/// <summary>
/// Challenge table and saved progress, each save slot indexed by eCHALLENGE_TYPE: one-time
/// challenges keep a running count and the highest grade rewarded; repeating ones keep the count
/// towards the next completion and how many completions wait for their reward.
/// </summary>
public class _2048ChallengeManager : CSingleton<_2048ChallengeManager>
{
	public MultiKeyDictionary<eCHALLENGE_TYPE, int, _2048CHALLENGE_INFO> m_listOneChallengeData = new MultiKeyDictionary<eCHALLENGE_TYPE, int, _2048CHALLENGE_INFO>();
	public Dictionary<eCHALLENGE_TYPE, _2048CHALLENGE_INFO> m_listRepeatChallengeData = new Dictionary<eCHALLENGE_TYPE, _2048CHALLENGE_INFO>();

	public PlayerPrefsSaveArray<long> m_oneChallangeCurCount = new PlayerPrefsSaveArray<long>("_2048ChallengeOneCount", (int)eCHALLENGE_TYPE.MAX);
	public PlayerPrefsSaveArray<int> m_oneChallangeGotGrade = new PlayerPrefsSaveArray<int>("_2048ChallengeOneGrade", (int)eCHALLENGE_TYPE.MAX);
	public PlayerPrefsSaveArray<long> m_repeatChallangeCurCount = new PlayerPrefsSaveArray<long>("_2048ChallengeRepeatCount", (int)eCHALLENGE_TYPE.MAX);
	public PlayerPrefsSaveArray<int> m_repeatCanGetRewardCount = new PlayerPrefsSaveArray<int>("_2048ChallengeRepeatReward", (int)eCHALLENGE_TYPE.MAX);

	// Challenges whose completion banner was shown this session.
	HashSet<_2048CHALLENGE_INFO> m_setShowComplete = new HashSet<_2048CHALLENGE_INFO>();

	private _2048ChallengeManager()
	{
	}

	public bool Initialize()
	{
		new Table_2048CHALLENGE_INFO();

		return true;
	}

	/// <summary>
	/// One-time challenges are kept by type and grade, repeating ones one per type; a duplicate is
	/// logged and dropped.
	/// </summary>
	public void AddChallengeData(_2048CHALLENGE_INFO data)
	{
		if (data.Mode == eCHALLENGE_MODE.ONE)
		{
			GameTool.AddSafeDic(m_listOneChallengeData, data.Type, data.Challenges_Grade, data);
		}
		else if (data.Mode == eCHALLENGE_MODE.REPEAT)
		{
			if (m_listRepeatChallengeData.ContainsKey(data.Type))
			{
				MessageManager.LogError("Error AddChallengeData Repeat {0}", data.Type.ToString());
				return;
			}
			m_listRepeatChallengeData.Add(data.Type, data);
		}
	}

	/// <summary>
	/// Adds to the running count; callers that store the count themselves (level, planet) pass 0.
	/// </summary>
	public void CheckOneChallenge(eCHALLENGE_TYPE type, long value)
	{
		m_oneChallangeCurCount.Set((int)type, m_oneChallangeCurCount.Get((int)type) + value);

		int nextGrade = m_oneChallangeGotGrade.Get((int)type) + 1;
		if (m_listOneChallengeData.ContainsKey(type, nextGrade))
			ShowComplete(m_listOneChallengeData[type, nextGrade]);
		SetNoti();
	}

	/// <summary>
	/// Each full Clear_Condition reached becomes one waiting reward and the rest carries over, e.g.
	/// 40 + 130 with condition 50 gives 3 rewards and 20 left.
	/// </summary>
	public void CheckRepeatChallenge(eCHALLENGE_TYPE type, long value)
	{
		if (!m_listRepeatChallengeData.ContainsKey(type))
			return;

		_2048CHALLENGE_INFO data = m_listRepeatChallengeData[type];
		long count = m_repeatChallangeCurCount.Get((int)type) + value;
		if (data.Clear_Condition > 0 && count >= data.Clear_Condition)
		{
			m_repeatCanGetRewardCount.Set((int)type, m_repeatCanGetRewardCount.Get((int)type) + (int)(count / data.Clear_Condition));
			count %= data.Clear_Condition;
		}
		m_repeatChallangeCurCount.Set((int)type, count);
		ShowComplete(data);
		SetNoti();
	}

	/// <summary>
	/// The completion banner opens once for a challenge that has become claimable; taking its
	/// reward lets it open again for the next completion.
	/// </summary>
	void ShowComplete(_2048CHALLENGE_INFO data)
	{
		if (!IsCanGetReward(data) || !m_setShowComplete.Add(data))
			return;

		_2048ChallengeCompleteDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048CHALLENG_COMPLETE_DLG) as _2048ChallengeCompleteDlg;
		if (dlg != null)
			dlg.SetData(data);
	}

	void SetNoti()
	{
		PlayBaseDlg playBase = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if (playBase != null)
			playBase.SetChallengeNoti();
	}

	public long GetCurCount(_2048CHALLENGE_INFO data)
	{
		if (data.Mode == eCHALLENGE_MODE.ONE)
			return m_oneChallangeCurCount.Get((int)data.Type);

		return m_repeatChallangeCurCount.Get((int)data.Type);
	}

	/// <summary>
	/// A one-time challenge pays only as the next grade after the last one rewarded, once its count
	/// is reached; a repeating one while a completion waits.
	/// </summary>
	public bool IsCanGetReward(_2048CHALLENGE_INFO data)
	{
		if (data.Mode == eCHALLENGE_MODE.ONE)
			return data.Challenges_Grade == m_oneChallangeGotGrade.Get((int)data.Type) + 1 && GetCurCount(data) >= data.Clear_Condition;

		if (data.Mode == eCHALLENGE_MODE.REPEAT)
			return m_repeatCanGetRewardCount.Get((int)data.Type) > 0;

		return false;
	}

	public bool IsCanGetReward(eCHALLENGE_MODE mode)
	{
		List<_2048CHALLENGE_INFO> list = (mode == eCHALLENGE_MODE.ONE) ? m_listOneChallengeData.GetList() : new List<_2048CHALLENGE_INFO>(m_listRepeatChallengeData.Values);
		foreach (_2048CHALLENGE_INFO data in list)
		{
			if (IsCanGetReward(data))
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when no one-time challenge of this type has this grade or a higher one.
	/// </summary>
	public bool IsMaxOne(eCHALLENGE_TYPE type, int grade)
	{
		if (!m_listOneChallengeData.ContainsKey(type))
			return true;

		foreach (int key in m_listOneChallengeData[type].Keys)
		{
			if (key >= grade)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Marks the reward taken and adds its gems; false when it cannot be taken.
	/// </summary>
	public bool SetReward(_2048CHALLENGE_INFO data)
	{
		if (!IsCanGetReward(data))
			return false;

		if (data.Mode == eCHALLENGE_MODE.ONE)
			m_oneChallangeGotGrade.Set((int)data.Type, data.Challenges_Grade);
		else
			m_repeatCanGetRewardCount.Set((int)data.Type, m_repeatCanGetRewardCount.Get((int)data.Type) - 1);

		m_setShowComplete.Remove(data);
		CSingleton<_2048User>.Instance.m_gem.Add(data.Reward_Gem);
		return true;
	}
}
