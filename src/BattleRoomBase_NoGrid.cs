using System.Collections.Generic;

/// <summary>
/// The battle log of a room without a grid, the newest BattleDefine.BATTLE_LOG_MAX_COUNT lines.
/// </summary>
public class BattleRoomBase_NoGrid
{
	public List<string> m_listBattleLog = new List<string>();

	public virtual void AddBattleLog(string text)
	{
		m_listBattleLog.Add(text);
		if (m_listBattleLog.Count > BattleDefine.BATTLE_LOG_MAX_COUNT) m_listBattleLog.RemoveAt(0);
	}
}
