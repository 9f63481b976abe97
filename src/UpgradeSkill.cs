/*
 * Use switches an upgrade selection mode on or off. It plays a power-up or power-down sound,
 * refreshes which blocks can take the upgrade and shows or hides block numbers in the mission
 * panel. Switching the mode charges nothing. Excute ends the mode, charges an upgrade item or else
 * gems, refreshes statistics, history and quests, resets the panels and checks for game end.
 * IsCanUse only checks that an item or enough gems are available.
 */
using UnityEngine;

public class UpgradeSkill : SkillBase
{
	private bool m_isUsing;

	public override void Init()
	{

	}
	public override bool IsUsing()
	{
		return m_isUsing;
	}
	public override bool Use( int param )
	{
		if( IsCanUse() == false )
			return false;
		
		if( m_isUsing == false )
		{
			m_isUsing = true;
            CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "POWER_UP");
        }
        else if( m_isUsing == true )
        {
			m_isUsing = false;
            CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "POWER_DOWN");
        }
		// Runs after the flag changes in either branch, so the blocks are refreshed for the new
		// mode.
		CSingleton<_2048GridManager>.Instance.SetBlock_CanUseUpgradeSkill();
		var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if( dlg != null )
		{
			dlg.SetSkillState( e2048SKILL_TYPE.UPGRADE_BUILGIND );
			dlg.m_missionSubDlg.EnableShowBlockNum( m_isUsing );
		}
		return true;
	}
	public override bool IsCanUse()
	{
		if( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.UPGRADE_BUILDING_ITEM ) <= 0 )
		{
			if( CSingleton<_2048User>.Instance.m_gem.Get() < CSingleton<SkillManager2>.Instance.UPGRADE_BUILGIND_COST )
				return false;
		}

		return true;
	}
	public override void Excute()
	{
		// The mode is cleared before the funds check, so it ends even when nothing can be charged.
		m_isUsing = false;
		if( IsCanUse() == false )
		{
			return;
		}

		// Items are used before gems, in the same order as the IsCanUse check.
		if( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.UPGRADE_BUILDING_ITEM ) > 0 )
		{
			CSingleton<_2048User>.Instance.AddItemCount( eSAVE_ITEM.UPGRADE_BUILDING_ITEM, -1 );
		}
		else
		{
			CSingleton<_2048User>.Instance.m_gem.SetMinus( CSingleton<SkillManager2>.Instance.UPGRADE_BUILGIND_COST );
		}
		
		CSingleton<_2048GridManager>.Instance.SetStatisticsBlock();
		CSingleton<_2048GridManager>.Instance.SaveHistory();

		CSingleton<_2048QuestManager>.Instance.CheckQeustClear();
		var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if( dlg != null )
		{
			dlg.SetSkillState( e2048SKILL_TYPE.UPGRADE_BUILGIND );	
			dlg.m_missionSubDlg.EnableShowBlockNum( false );
		}

		CSingleton<_2048GridManager>.Instance.SetBlock_CanUseUpgradeSkill();
		CSingleton<_2048GridManager>.Instance.SaveHistory();
		CSingleton<_2048GridManager>.Instance.CheckGameEnd();
	}
}
