/*
 * Stores skill base data by SkillUnique and loads both skill tables on the first lookup made while
 * the store is empty. The base table must be loaded before the detail table, because
 * AddSkillDetailData drops details whose skill is unknown. ActiveSkill checks the cooldown, owner,
 * passive type and MP, and then restarts only the cooldown timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillManager : CSingleton<SkillManager>
{
	private SkillManager()
	{
	}

	Dictionary<int, BATTLESKILL_BASE> m_listSkillData = new Dictionary<int, BATTLESKILL_BASE>();

	public static eOPTION_TYPE_INFO GetOptionType(string optionType)
	{
		optionType = optionType.ToUpper ();
		// Only enum values 0 to 28 are compared, against the uppercased input; any other name
		// yields NONE.
		for (int i = 0; i < 29; ++i) {
			string name = ((eOPTION_TYPE_INFO)i).ToString();
			if (name == optionType)
				return (eOPTION_TYPE_INFO)i;
		}
		
		return eOPTION_TYPE_INFO.NONE;
	}

	public void AddSkillBaseData(BATTLESKILL_BASE data)
	{
		// Dictionary.Add throws if the same SkillUnique appears twice.
		m_listSkillData.Add (data.SkillUnique, data);
	}

	public BATTLESKILL_BASE GetSkillData(int skillUnique)
	{
		if (m_listSkillData.Count <= 0) {
			// The base table comes first, so each detail row can find its skill.
			new Table_BATTLESKILL_BASE();
			new Table_BATTLESKILL_DETAIL();
		}

		if (!m_listSkillData.ContainsKey (skillUnique)) {
			MessageManager.LogError(string.Format("GetSkillData Error SkillUniue {0}", skillUnique));
			return null;
		}

		return m_listSkillData [skillUnique];
	}

	public void AddSkillDetailData(BATTLESKILL_DETAIL data)
	{
		if (!m_listSkillData.ContainsKey (data.SkillUnique)) {
			MessageManager.LogError(string.Format("Error AddSkillDetailData {0}", data.SkillUnique));
			return;
		}

		BATTLESKILL_BASE info = m_listSkillData [data.SkillUnique];
		info.AddSkillDetail (data);
	}

	public void ActiveSkill(SkillInfo info, CharBase owner)
	{
		// The cooldown is checked before anything else, so a skill whose cooldown has not ended
		// returns silently, even when owner is null.
		if (info != null && info.m_delayTimer != null) {
			if (!info.m_delayTimer.IsEnd())
				return;
		}

		if (owner == null)
			return;

		if (info == null) {
			MessageManager.LogError("ActiveSkill Fail");
			return;
		}

		// 스킬이 유효한지 체크
		BATTLESKILL_BASE baseData = info.SkillBaseData;
		if (baseData == null)
			return;

		if (baseData.eActiveType == eSKILL_ACTIVE_TYPE.PASSIVE)
			return;

		// 마나 체크
		if(owner.m_mp < info.SkillDetailData.NeedMP)
			return;
		
		// 딜레이 추가
		if (info.m_delayTimer != null) {
			// Nothing here deducts MP or applies the skill; only the cooldown is restarted.
			info.m_delayTimer.SetEndTime();
		}
	}
}
