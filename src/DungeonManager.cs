/*
 * Singleton that keeps dungeon stage records by index and one grid battle room per index. Update
 * advances all rooms, but only when the 0.1 timer fires. SetBattleRoom creates a room or reuses
 * the room at that index, and then gives it the stage.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonManager : CSingleton<DungeonManager>
{	
	Dictionary<int, DUNGEON_STAGE> m_listBattleStageData = new Dictionary<int, DUNGEON_STAGE>();

	Dictionary<int, DungeonBattleRoom_Grid> m_dicBattleRoom = new Dictionary<int, DungeonBattleRoom_Grid>();

	FrameTimer	m_timer = new FrameTimer(0.1f);

	DungeonManager()
	{
	}


	public bool Initialize()
	{
		// The table object is created only for its construction; the instance is not kept.
		new Table_DUNGEON_STAGE();

		return true;
	}
	public void AddDungeonStageData(DUNGEON_STAGE data)
	{
		// Duplicate indices are logged and dropped, so the first record for an index is kept.
		if(m_listBattleStageData.ContainsKey(data.Index))
		{
			MessageManager.LogError("AddBattleSttageData Already Exist index {0}", data.Index);
			return;
		}
		m_listBattleStageData.Add(data.Index, data);
	}
	public DUNGEON_STAGE GetDungeonStage(int index)
	{
		if(!m_listBattleStageData.ContainsKey(index)) return null;
		return m_listBattleStageData[index];
	}
	public Dictionary<int, DUNGEON_STAGE> GetDungeonStageList()
	{
		// Returns the live dictionary, not a copy, so callers can change it.
		return m_listBattleStageData;
	}

	public void Update()
	{
		if(!m_timer.IsEnd_SetNext()) return;

		foreach(KeyValuePair<int, DungeonBattleRoom_Grid> value in m_dicBattleRoom)
		{
			value.Value.Update();
		}
	}

	public void SetBattleRoom(int index, DUNGEON_STAGE stage)
	{
		DungeonBattleRoom_Grid battle = null;
		if(m_dicBattleRoom.ContainsKey(index))
		{
			battle = m_dicBattleRoom[index];
		}
		else
		{
			battle = new DungeonBattleRoom_Grid();
			m_dicBattleRoom.Add(index, battle);
		}

		// A reused room at the same index is given the new stage through the same call.
		battle.SetBattle(stage);
	}
	public DungeonBattleRoom_Grid GetBattleRoom(int index)
	{
		if(!m_dicBattleRoom.ContainsKey(index)) return null;

		return m_dicBattleRoom[index];
	}

	public DungeonBattleRoom_NoGrid GetBattleRoom_NoGrid(int index)
	{
		// Returns null for every index.
		return null;
	}
}
