using UnityEngine;

/// <summary>
/// A fighter placed in a grid battle room, with the cell it stands on.
/// </summary>
public class BattleChar
{
	public CharBase m_charBase;
	public int m_x;
	public int m_y;

	public void SetCharBase(CharBase charBase, eALLY ally, BattleRoomBase_Grid battleRoom, int x, int y)
	{
		m_charBase = charBase;
		m_x = x;
		m_y = y;

		// The side is kept on the char, so its die handlers report to the right side of the room.
		charBase.m_allyType = ally;
		charBase.SetBattleRoom_Grid(battleRoom);
	}
}
