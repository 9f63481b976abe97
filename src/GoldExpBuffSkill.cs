/*
 * Keeps count of the moves left on a gold buff, saves the count to GOLD_EXP_BUFF_TURN and switches
 * the buff icon on the play dialog. Use adds turns plus the ADDBUFFGOLD buff, SetMoveEnd spends
 * one per move, and the skill reports as in use while any turns remain.
 */
using UnityEngine;

public class GoldExpBuffSkill : SkillBase
{
	public int m_remaindTurn;

	public override void Init()
	{
		m_remaindTurn = CSingleton<_2048User>.Instance.GetItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_TURN);
		var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if( dlg != null )
			dlg.SetBuffEffectIcon( e2048SKILL_TYPE.GOLD_EXP_BUFF, m_remaindTurn != 0 );
	}
	public override bool Use( int param )
	{
		if( param <= 0 )
			m_remaindTurn += CSingleton<_2048User>.Instance.GetCurLevelExpData().SkillValue[2];
		else
			m_remaindTurn += CSingleton<SkillManager2>.Instance.AIRSHIP_GOLD_BUFF_MOVE_COUNT;
		// For example, param 1 gives the 7 airship turns plus a buff of 3, adding 10 to the
		// remaining count.
		m_remaindTurn += CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.ADDBUFFGOLD);
		CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.GOLD_EXP_BUFF_TURN, m_remaindTurn );
		var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if( dlg != null )
			dlg.SetBuffEffectIcon( e2048SKILL_TYPE.GOLD_EXP_BUFF, true );

		return true;
	}
	public override bool IsUsing()
	{
		return m_remaindTurn > 0;
	}
	public override bool IsCanUse()
	{
		return m_remaindTurn < 10000;
	}
	public override void SetMoveEnd()
	{
		if( m_remaindTurn > 0 )
		{
			m_remaindTurn--;
			// The count is saved after every move so that Init can resume it from the save.
			CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.GOLD_EXP_BUFF_TURN, m_remaindTurn );
			if( m_remaindTurn == 0 )
			{
				var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
				if( dlg != null )
					dlg.SetBuffEffectIcon( e2048SKILL_TYPE.GOLD_EXP_BUFF, false );
			}
		}
	}
}
