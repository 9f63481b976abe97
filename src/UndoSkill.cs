/*
 * Restores the board saved before the last move, paid with an undo item or else money. It fails
 * when there is no history or not enough funds. While the grid is moving it only reserves the
 * skill, and SkillBase.SetMoveEnd calls Use again later.
 */
using UnityEngine;

public class UndoSkill : SkillBase
{
	public override bool Use( int param )
	{
		if( CSingleton<_2048HistoryManager>.Instance.m_listHistory.ContainsKey( CSingleton<_2048GridManager>.Instance.m_moveCount-1 ) == false )
			return false;

		if( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.UNDO ) <= 0 )
		{
			if( CSingleton<_2048User>.Instance.m_money.Get() < CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_AutoPlay )
				return false;
		}
		
		if( CSingleton<_2048GridManager>.Instance.m_IsMoving ) 
		{
			m_isReserved = true;
			return false;
		}

		CSingleton<_2048GridManager>.Instance.ResetCombo();

		// History is keyed by move count, and the entry at m_moveCount-1 holds the board from
		// before the last move.
		_2048GridHistory prevMap = CSingleton<_2048HistoryManager>.Instance.m_listHistory[ CSingleton<_2048GridManager>.Instance.m_moveCount-1 ];
		CSingleton<_2048GridManager>.Instance.SetBlockByHistory( prevMap );
		// The last-updated block is restored together with the board, so the grid matches the
		// saved turn.
		CSingleton<_2048GridManager>.Instance.m_lastTurnUpdateBlock = prevMap.m_lastTurnUpdateBlock;

		int undoCount = CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.UNDO );
		if( undoCount > 0 )
		{
			CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.UNDO, undoCount-1 );
		}
		else
		{
			CSingleton<_2048User>.Instance.m_money.SetMinus( CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_AutoPlay );
		}
		
		// Removes the entry stored at the current move count after the restore.
		CSingleton<_2048HistoryManager>.Instance.m_listHistory.Remove( CSingleton<_2048GridManager>.Instance.m_moveCount );
		CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX,"UNDO");
		return true;
	}
}
