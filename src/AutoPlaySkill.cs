/*
 * Runs a toggleable skill that, while on, makes one random valid move each time a delay timer
 * expires and spends one stored turn per move. Use charges an item or gems only when no turns
 * remain, then grants turns from the level's data plus a buff. A second call to Use switches the
 * skill off. SetMoveEnd restarts the delay after each move, and Excute only acts once the timer
 * has ended. When turns run out or no direction moves anything, Init switches the skill off and
 * refreshes the skill button.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoPlaySkill : SkillBase
{
	private bool m_using;
	private FrameTimer m_excuteTime = new FrameTimer();

	public override bool IsCanUse()
	{
		if( CSingleton<_2048GridManager>.Instance.m_mapInfo == null )
			return false;

		if(_2048TutorialMode.IsTutorialMode())
			return false;

		return true;
	}
	public override void Init()
	{
		m_using = false;
		var dlg = CSingleton<DlgManager>.Instance.GetDlg (eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if( dlg != null )
			dlg.SetSkillState( e2048SKILL_TYPE.AUTO_PLAY );
	}
	public override bool Use( int param )
	{
		// Use fails only when there is no item, too few gems and no leftover turns, so leftover
		// turns let the skill start without paying.
		if( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM ) <= 0 )
		{
			if( CSingleton<_2048User>.Instance.m_gem.Get() < CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_AutoPlay
				&& CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_TURN ) <= 0 )
			{
				return false;
			}
		}
		
		if( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_TURN ) <= 0 )
		{
			int itemCount = CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM );
			if( itemCount > 0 )
			{
				CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, itemCount-1 );
			}
			else
			{
				CSingleton<_2048User>.Instance.m_gem.SetMinus( CSingleton<_2048GridManager>.Instance.m_mapInfo.Cost_AutoPlay );
			}
			// Granted turns are the level's SkillValue[4] plus the ADDBUFFAUTO buff; for example
			// 20 plus 5 stores 25 turns.
			int turnCount = CSingleton<_2048User>.Instance.GetCurLevelExpData().SkillValue[4];
			turnCount += CSingleton<SkillManager2>.Instance.GetBuffValue(e2048SKILL_TYPE.ADDBUFFAUTO);
			CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_TURN, turnCount );
		}
		
		// Each Use flips the state, so the same call both starts and stops the skill.
		m_using = m_using ? false : true;

		m_excuteTime.SetDelayTime( CSingleton<SkillManager2>.Instance.AUTOMOVE_DELAY,0.0f );

		if( m_using == false )
		{
			Init();
		}
		
		return true;
	}

	public override bool IsUsing()
	{
		return m_using;
	}

	public override void SetMoveEnd()
	{
		m_excuteTime.SetDelayTime( CSingleton<SkillManager2>.Instance.AUTOMOVE_DELAY,0.0f );
	}

	public override void Excute()
	{
		if( IsUsing() == false )
			return;

		if( m_excuteTime.IsEnd() == false )
			return;

		SetRandomCommand();
	}

	private void SetRandomCommand()
	{
		int remian = CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_TURN );
		if( remian <= 0 )
		{
			Init();
			return;
		}

		List<int> listRandom = new List<int>();
		// The candidates are command values 1 through 4, and each failed one is removed, so every
		// direction is tried at most once per call.
		for( int i = 1; i < 5; ++i )
		{
			listRandom.Add(i);
		}

		while( true )
		{
			if( listRandom.Count <= 0 )
			{
				Init();
				return;
			}

			int randomCommand = Random.Range(0,listRandom.Count);
			// A positive result from SetCommand counts as a move that happened, and only then is a
			// turn spent.
			if( CSingleton<_2048GridManager>.Instance.SetCommand( (eCOMMAND_TYPE)listRandom[randomCommand] ) > 0 )
				break;
			
			listRandom.RemoveAt( randomCommand );
		}
		CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_TURN, --remian );
	}
}
