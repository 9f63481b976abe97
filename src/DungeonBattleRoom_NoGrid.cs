using System.Collections.Generic;

/// <summary>
/// A dungeon stage's room without a grid: its fighters in order and its log, which also goes to an
/// open DungeonDetailInfoDlg.
/// </summary>
public class DungeonBattleRoom_NoGrid : BattleRoomBase_NoGrid
{
	DUNGEON_STAGE m_data;
	List<BattleChar> m_listPlayerChar = new List<BattleChar>();
	List<BattleChar> m_listEnemyChar = new List<BattleChar>();

	public DUNGEON_STAGE GetData()
	{
		return m_data;
	}

	public BattleChar GetFirstPlayerChar()
	{
		return m_listPlayerChar.Count > 0 ? m_listPlayerChar[0] : null;
	}

	public BattleChar GetFirstEnemyChar()
	{
		return m_listEnemyChar.Count > 0 ? m_listEnemyChar[0] : null;
	}

	public override void AddBattleLog(string text)
	{
		base.AddBattleLog(text);

		DungeonDetailInfoDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.DUNGEON_DETAIL_DLG) as DungeonDetailInfoDlg;
		if (dlg != null) dlg.AddLog(text, this);
	}
}
