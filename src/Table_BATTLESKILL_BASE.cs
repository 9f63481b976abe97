/*
 * Turns each row of battle/battleskill_base into a BATTLESKILL_BASE and registers it with
 * SkillManager. Each base object also holds its per-level detail rows, which the detail table adds
 * later and which are looked up by level.
 */
using UnityEngine;
using System.Collections.Generic;

public class BATTLESKILL_BASE
{
	public int SkillUnique;
	public string strTextKey;
	public eBULLET_MOVE_TYPE eRangeType;
	public eSKILL_ACTIVE_TYPE eActiveType;
	public eTARGET_TYPE eTargetType;
	public eITEM_TYPE eNeedItemType;
	public string AttackTypeCode;
	public string SkillIcon;
	public ATTACK_TYPE_INFO m_AttackTypeInfo;

	/// <summary>
	/// Keyed by Level. Add throws on a duplicate level for the same skill.
	/// </summary>
	private Dictionary<int, BATTLESKILL_DETAIL> m_listSkillDetailData = new Dictionary<int, BATTLESKILL_DETAIL>();

	public BATTLESKILL_BASE()
	{
	}

	void Init()
	{
		SkillUnique = 0;
		strTextKey = string.Empty;
		eRangeType = eBULLET_MOVE_TYPE.NONE;
		eActiveType = eSKILL_ACTIVE_TYPE.NONE;
		eTargetType = eTARGET_TYPE.ENEMY;
		eNeedItemType = eITEM_TYPE.NONE;
		AttackTypeCode = string.Empty;
		m_AttackTypeInfo = null;
		SkillIcon = string.Empty;
	}

	/// <summary>
	/// The column order is fixed: unique id, text key, range, active type, target, needed item,
	/// attack type code and icon.
	/// </summary>
	public void SetData(CDataReader.Row row)
	{
		Init ();
		int index = 0;
		string rangeType = string.Empty;
		string activeType = string.Empty;
		string targetType = string.Empty;
		string needItemType = string.Empty;
		
		row.GetColumn (index++, out SkillUnique);
		row.GetColumn (index++, out strTextKey);
		row.GetColumn (index++, out rangeType);
		row.GetColumn (index++, out activeType);
		row.GetColumn (index++, out targetType);
		row.GetColumn (index++, out needItemType);
		row.GetColumn (index++, out AttackTypeCode);
		row.GetColumn (index++, out SkillIcon);

		// Each enum is matched by comparing its name with the uppercased cell, over a fixed
		// numeric range. A cell with no match keeps its default from Init, for example ENEMY for
		// the target type.
		rangeType = rangeType.ToUpper ();
		for (int i = 0; i < 5; i++)
		{
			string name = ((eBULLET_MOVE_TYPE) i).ToString ();
			if (name == rangeType) {
				eRangeType = (eBULLET_MOVE_TYPE) i;
			}
		}

		activeType = activeType.ToUpper ();
		for (int i = 0; i < 6; i++)
		{
			string name = ((eSKILL_ACTIVE_TYPE) i).ToString ();
			if (name == activeType) {
				eActiveType = (eSKILL_ACTIVE_TYPE) i;
			}
		}

		targetType = targetType.ToUpper ();
		for (int i = 0; i < 3; i++)
		{
			string name = ((eTARGET_TYPE) i).ToString ();
			if (name == targetType) {
				eTargetType = (eTARGET_TYPE) i;
			}
		}

		needItemType = needItemType.ToUpper ();
		// This range starts at -1, so the item type value -1 is also matched by name.
		for (int i = -1; i < 18; i++)
		{
			string name = ((eITEM_TYPE) i).ToString ();
			if (name == needItemType) {
				eNeedItemType = (eITEM_TYPE) i;
			}
		}

		// The attack type is resolved at load time. If it is missing, the error is logged but the
		// row is still registered.
		m_AttackTypeInfo = CSingleton<BattleManager>.Instance.GetAttackTypeInfoData (AttackTypeCode);
		if (m_AttackTypeInfo == null) {
			MessageManager.LogError("BATTLESKILL_BASE SqkillUnique {0} - Not Exist AttackTypeCode {1}", SkillUnique, AttackTypeCode);
		}
	}

	public void AddSkillDetail(BATTLESKILL_DETAIL data)
	{
		m_listSkillDetailData.Add (data.Level, data);
	}

	public BATTLESKILL_DETAIL GetSkillDetail(int level)
	{
		if (!m_listSkillDetailData.ContainsKey (level)) {
			MessageManager.LogError("BATTLESKILL_DETAIL GetSkillDetail {0}", level);
			return null;
		}

		return m_listSkillDetailData[level];
	}
}

public class Table_BATTLESKILL_BASE : CTableBase
{
	public Table_BATTLESKILL_BASE() : base("battle/battleskill_base", true)
	{
	}
	
	/// <summary>
	/// Each parsed row goes straight to SkillManager, which throws on a repeated SkillUnique.
	/// </summary>
	public override bool ParseDataFromNDT(CDataReader dr)
	{		
		foreach (CDataReader.Row row in dr)
		{
			BATTLESKILL_BASE data = new BATTLESKILL_BASE ();
			data.SetData (row);

			CSingleton<SkillManager>.Instance.AddSkillBaseData (data);
		}

		return true;
	}
}
