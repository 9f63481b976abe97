/*
 * Tracks one side's characters in a battle: a 2D cell array, a map by character ID and a list
 * whose insertion order is the attack order. A grid must be set with SetBattleRoomGrid before
 * AddChar can succeed. Adding and removing keep all three structures and the battle room's
 * callbacks in step. m_lastAttacker walks the attack order one turn at a time: SetTurnReady, then
 * GetCurAttacker and SetAttackerIndex, until IsEndTurn.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridBatchInfo
{
	public BattleChar[,] m_charGrid;

	public Dictionary<long, BattleChar> m_listByCharID = new Dictionary<long, BattleChar>();
	public List<BattleChar> m_listAttackOrder = new List<BattleChar>();

	eALLY m_ally;
	/// <summary>
	/// A placeholder room that SetBattleRoomGrid replaces.
	/// </summary>
	BattleRoomBase_Grid m_battleRoom = new BattleRoomBase_Grid();

	/// <summary>
	/// Index of the last character that attacked; -1 means the turn has not started.
	/// </summary>
	int m_lastAttacker = -1;

	public GridBatchInfo()
	{

	}

	public bool IsExistCharID(long charID)
	{
		return m_listByCharID.ContainsKey(charID);
	}
	public bool IsValid()
	{
		return m_charGrid == null ? false : true;
	}
	public BattleChar GetBattleChar(long charID)
	{
		return m_listByCharID.ContainsKey(charID) ? m_listByCharID[charID] : null;
	}
	public BattleChar GetBattleCharByIndex(int i)
	{
		return m_listAttackOrder.Count > i ? m_listAttackOrder[i] : null;
	}

	public int GetCharCount()
	{
		return m_listByCharID.Count;
	}
	public void SetBattleRoomGrid(int x, int y, BattleRoomBase_Grid battleRoom, eALLY ally)
	{
		m_ally = ally;
		m_battleRoom = battleRoom;
		m_charGrid = new BattleChar[x,y];
		for(int i = 0; i < m_charGrid.GetLength(0); i++)
		{
			for(int j = 0; j < m_charGrid.GetLength(1); j++)
			{
				m_charGrid[i,j] = null;
			}
		}
	}

	public bool AddChar(CharBase charBase, int x, int y)
	{
		// Duplicate IDs are rejected first, then a missing grid or a cell past the grid's size.
		if(IsExistCharID(charBase.m_charID))
		{
			MessageManager.LogError("Error Dungeon AddSoldier Aleady Exist {0}", charBase.m_charID);
			return false;
		}

		if(!IsValid() || m_charGrid.GetLength(0) <= x || m_charGrid.GetLength(1) <= y)
		{
			MessageManager.LogError("Error Dungeon AddSoldier {0} {1}", x, y);
			return false;
		}

		BattleChar newChar = new BattleChar();
		newChar.SetCharBase(charBase, m_ally, m_battleRoom, x, y);
		m_listByCharID.Add(charBase.m_charID, newChar);
		m_listAttackOrder.Add(newChar);

		m_charGrid[x,y] = newChar;
		m_battleRoom.OnAddChar(newChar, x, y, m_ally);

		return true;
	}

	public void Clear()
	{
		// Always removes the first entry, because each RemoveChar call takes it out of
		// m_listAttackOrder.
		while(m_listAttackOrder.Count > 0)
		{
			RemoveChar(m_listAttackOrder[0]);
		}
	}

	public bool RemoveChar(BattleChar battleChar)
	{
		if(battleChar == null || !IsExistCharID(battleChar.m_charBase.m_charID)) return false;

		// The character is detached from the room before the cell, map and order list are cleared.
		// The room is notified last, with the old coordinates.
		battleChar.m_charBase.SetBattleRoom_Grid(null);
		m_charGrid[battleChar.m_x, battleChar.m_y] = null;
		m_listByCharID.Remove(battleChar.m_charBase.m_charID);
		for(int i = 0; i < m_listAttackOrder.Count; i++)
		{
			if(m_listAttackOrder[i].m_charBase.m_charID == battleChar.m_charBase.m_charID)
			{
				m_listAttackOrder.RemoveAt(i);
				break;
			}
		}

		m_battleRoom.OnRemoveChar(battleChar, battleChar.m_x, battleChar.m_y, m_ally);
		return true;
	}

	public void SetTurnReady()
	{
		m_lastAttacker = -1;
	}
	public void SetAttackerIndex()
	{
		m_lastAttacker++;
	}
	public bool IsEndTurn()
	{
		// With 3 characters, the turn ends once m_lastAttacker reaches 2, because 3 <= 3.
		return m_listAttackOrder.Count <= m_lastAttacker + 1 ? true : false;
	}

	public BattleChar GetCurAttacker()
	{
		if(IsEndTurn()) return null;

		// Returns the character after the last attacker: index 0 right after SetTurnReady.
		return m_listAttackOrder[m_lastAttacker + 1];
	}
}
