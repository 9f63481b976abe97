/*
 * Keeps count of the moves left on an experience buff, saves the count to EXP_BUFF_TURN and
 * switches the buff icon on the play dialog. Use adds turns, SetMoveEnd spends one per finished
 * move, and Init reloads the count from the save.
 */
using UnityEngine;

public class ExpBuffSkill : SkillBase
{
	public int m_expBuffRemaindTurn;

	public override void Init()
	{
		m_expBuffRemaindTurn = CSingleton<_2048User>.Instance.GetItemCount(eSAVE_ITEM.EXP_BUFF_TURN);
		var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if( dlg != null )
			dlg.SetBuffEffectIcon( e2048SKILL_TYPE.EXP_BUFF, m_expBuffRemaindTurn != 0 );
	}

	public override bool Use( int param )
	{
		// A param of zero or less adds the level's SkillValue[3], and a positive param adds the
		// airship count (7 by default); SkillManager2.Use passes 1 unless told otherwise.
		if( param <= 0 )
			m_expBuffRemaindTurn += CSingleton<_2048User>.Instance.GetCurLevelExpData().SkillValue[3];
		else
			m_expBuffRemaindTurn += CSingleton<SkillManager2>.Instance.AIRSHIP_EXP_BUFF_MOVE_COUNT;
		CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.EXP_BUFF_TURN, m_expBuffRemaindTurn );

		var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if( dlg != null )
			dlg.SetBuffEffectIcon( e2048SKILL_TYPE.EXP_BUFF, true );

		return true;
	}
	public override bool IsCanUse()
	{
		// Further use is refused once 10000 or more turns are stored.
		return m_expBuffRemaindTurn < 10000;
	}
	public override void SetMoveEnd()
	{
		if( m_expBuffRemaindTurn > 0 )
		{
			m_expBuffRemaindTurn--;

			CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.EXP_BUFF_TURN, m_expBuffRemaindTurn );

			// The icon turns off only on the move that brings the count to exactly zero.
			if( m_expBuffRemaindTurn == 0 )
			{
				var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
				if( dlg != null )
					dlg.SetBuffEffectIcon( e2048SKILL_TYPE.EXP_BUFF, false );
			}
		}
	}
}
