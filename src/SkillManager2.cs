/*
 * Singleton that owns one instance of each of the six skills in an array indexed by skill type,
 * along with the skill table data and the summed buff values. Initialize builds the skills, calls
 * each one's Init, then clears the buffs and rebuilds them through the title manager. Calls made
 * by type go to the matching skill, and SetMoveEnd reaches all six skills after every move. The
 * public fields hold costs, turn counts and auto-move timing that the skills read.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillManager2 : CSingleton<SkillManager2>
{
	public int GOLD_BUFF_COST = 100;
	public int AIRSHIP_GOLD_BUFF_MOVE_COUNT = 7;
	public float ITEM_GOLD_BUFF_RATE = 2.0f;
	public int EXP_BUFF_COST = 100;
	public int UPGRADE_BUILGIND_COST = 100;
	public int AIRSHIP_EXP_BUFF_MOVE_COUNT = 7;
	public float ITEM_EXP_BUFF_RATE = 2.0f;
	public float AUTOMOVE_SPEED = 1000.0f;
	public float AUTOMOVE_DELAY = 0.5f;
    /// <summary>
    /// Init and SetMoveEnd call every slot, so Initialize must fill all six before either runs.
    /// </summary>
    private SkillBase[] m_listSkill = new SkillBase[6];
	private Dictionary<e2048SKILL_TYPE,SkillData> m_dicSkill = new Dictionary<e2048SKILL_TYPE, SkillData>();
	private Dictionary<e2048SKILL_TYPE,int> m_buffState = new Dictionary<e2048SKILL_TYPE, int>();

	private SkillManager2()
	{
	}

	public bool Initialize()
	{
		// The table object is not kept; its parser sends each row into m_dicSkill through
		// AddSkillData.
		var skillTable = new Table_2048SKILL_DATA();
		
		m_listSkill[(int)e2048SKILL_TYPE.BOMB] = new BombSkill();
		m_listSkill[(int)e2048SKILL_TYPE.UNDO] = new UndoSkill();
		m_listSkill[(int)e2048SKILL_TYPE.GOLD_EXP_BUFF] = new GoldExpBuffSkill();
		m_listSkill[(int)e2048SKILL_TYPE.EXP_BUFF] = new  ExpBuffSkill();
		m_listSkill[(int)e2048SKILL_TYPE.AUTO_PLAY] = new AutoPlaySkill();
		m_listSkill[(int)e2048SKILL_TYPE.UPGRADE_BUILGIND] = new UpgradeSkill();
		
		Init();
		SetBuffSkill();
		return true;
	}
	public void AddSkillData( SkillData data )
	{
		// A duplicate type is logged and ignored, so the first row for that type wins.
		if( m_dicSkill.ContainsKey( data.eSkillType ) )
		{
			MessageManager.LogError("Error AddSkillData {0}",data.SkillCode);
			return;
		}

		m_dicSkill.Add( data.eSkillType, data );
	}
	public SkillData GetSkillData( e2048SKILL_TYPE type )
	{
		if( m_dicSkill.ContainsKey( type ) == false )
			return null;
		
		return m_dicSkill[type];
	}
	public string GetSkillIcon( e2048SKILL_TYPE type )
	{
		SkillData data = GetSkillData(type);
		if( data != null )
			return data.SkillIcon;
		
		return string.Empty;
	}

	public void Init()
	{
		for( int i = 0; i < m_listSkill.Length; ++i )
		{
			m_listSkill[i].Init();
		}
	}
	public void SetBuffSkill()
	{
		m_buffState.Clear();
		
		CSingleton<_2048TitleManager>.Instance.SetBuffSkill();
	}
	public void AddBuff( e2048SKILL_TYPE type, int value )
	{
		// Values for the same type add up; for example 300 and then 200 give 500.
		if( m_buffState.ContainsKey(type) )
			m_buffState[type] += value;
		else
			m_buffState.Add(type,value);
	}

	public SkillBase GetSkill( e2048SKILL_TYPE skillType )
	{
		return m_listSkill[ (int)skillType ];
	}

	public bool IsCanUse( e2048SKILL_TYPE skillType )
	{
		return m_listSkill[ (int)skillType ].IsCanUse();
	}
	public bool IsUsing( e2048SKILL_TYPE skillType )
	{
		return m_listSkill[ (int)skillType ].IsUsing();
	}
	/// <summary>
	/// The default param of 1 selects the airship amount in the buff skills' Use.
	/// </summary>
	public bool Use( e2048SKILL_TYPE skillType, int param = 1 )
	{
		return m_listSkill[ (int)skillType ].Use(param);
	}
	public void Excute( e2048SKILL_TYPE skillType )
	{
		m_listSkill[ (int)skillType ].Excute();
	}
	public bool IsReverved( e2048SKILL_TYPE skillType )
	{
		return m_listSkill[ (int)skillType ].IsReverved();
	}
	public void SetMoveEnd()
	{
		for( int i = 0; i < m_listSkill.Length; ++i )
		{
			m_listSkill[i].SetMoveEnd();
		}
	}
	public long GetBuffRateVlaue( e2048SKILL_TYPE type, long value )
	{
		if( value == 0 )
			return 0;
		
		if( m_buffState.ContainsKey( type ) == false )
			return 0;

		// Buffs are in units of one ten-thousandth: a buff of 500 on 2000 gives 500*2000/10000 =
		// 100; with no buff or a value of 0 the result is 0.
		return m_buffState[type] * value / 10000L;
	}
	public int GetBuffValue( e2048SKILL_TYPE type )
	{
		if( m_buffState.ContainsKey( type ) == false )
			return 0;
		
		return m_buffState[type];
	}
}
