/*
 * Holds one OPTIONTYPE_INFO per option type, keyed by that type, and stamps each entry with the
 * timing at which it acts. Initialize creates the option type table, whose ParseDataFromNDT feeds
 * each parsed row back through AddOptionTypeData. It then writes a fixed timing onto every listed
 * type and logs any loaded entry still left at NONE. SetTimming only updates entries already in
 * the dictionary, so the table must be loaded before the timings are assigned. GetTimming,
 * GetOptionTypeData and GetOptionToolTipText all read from this one dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class OptionManager : CSingleton<OptionManager>
{
	private OptionManager()
	{
	}

	/// <summary>
	/// Holds complete OPTIONTYPE_INFO entries, not just timings; the timing is a field on each
	/// entry.
	/// </summary>
	Dictionary<eOPTION_TYPE_INFO, OPTIONTYPE_INFO> m_listOptionActTimming = new Dictionary<eOPTION_TYPE_INFO, OPTIONTYPE_INFO>();

	public bool Initialize()
	{
		// The rows have to be in the dictionary before the SetTimming calls below, because
		// SetTimming skips, with a logged error, any type it cannot find.
		new Table_OPTIONTYPE_INFO();

		// Stat changes that last as a buff. STR/DEX/INT/VIT use CAL_BASE_STAT, which
		// SkillInfo.ActiveSkill handles in the same batch as BUFF.
		SetTimming(eOPTION_TYPE_INFO.BUFF_CRITICAL_RATE, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_CRITICAL_DAMAGE, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_ATTACK, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_ATTACK_P, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_DEFENSE, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_DEFENSE_P, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_MAX_HP, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_MAX_HP_P, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_STR, OPTION_ACT_TIMMING.CAL_BASE_STAT);
		SetTimming(eOPTION_TYPE_INFO.BUFF_DEX, OPTION_ACT_TIMMING.CAL_BASE_STAT);
		SetTimming(eOPTION_TYPE_INFO.BUFF_INT, OPTION_ACT_TIMMING.CAL_BASE_STAT);
		SetTimming(eOPTION_TYPE_INFO.BUFF_VIT, OPTION_ACT_TIMMING.CAL_BASE_STAT);
		SetTimming(eOPTION_TYPE_INFO.BUFF_HP_SUCKING, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_HP_SUCKING_P, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_STUN_RATE, OPTION_ACT_TIMMING.BUFF);
		SetTimming(eOPTION_TYPE_INFO.BUFF_KNOCK_BACK_RATE, OPTION_ACT_TIMMING.BUFF);

		// Options that act at a single moment: after an attack, on activation, while enduring, or
		// as part of the attack.
		SetTimming(eOPTION_TYPE_INFO.HP_SUCKING, OPTION_ACT_TIMMING.ATTACK_AFTER);
		SetTimming(eOPTION_TYPE_INFO.HP_SUCKING_P, OPTION_ACT_TIMMING.ATTACK_AFTER);
		SetTimming(eOPTION_TYPE_INFO.HEAL, OPTION_ACT_TIMMING.ACTIVE);
		SetTimming(eOPTION_TYPE_INFO.HEAL_P_ATTACK, OPTION_ACT_TIMMING.ACTIVE);
		SetTimming(eOPTION_TYPE_INFO.ENDURE_HEAL, OPTION_ACT_TIMMING.ENDURE);
		SetTimming(eOPTION_TYPE_INFO.ENDURE_HEAL_P, OPTION_ACT_TIMMING.ENDURE);
		SetTimming(eOPTION_TYPE_INFO.HP_RECOVERY, OPTION_ACT_TIMMING.ACTIVE);
		SetTimming(eOPTION_TYPE_INFO.MP_RECOVERY, OPTION_ACT_TIMMING.ACTIVE);
		SetTimming(eOPTION_TYPE_INFO.ATTACK_DAMAGE_P, OPTION_ACT_TIMMING.ATTACK);
		SetTimming(eOPTION_TYPE_INFO.ENDURE_DAMAGE_P, OPTION_ACT_TIMMING.ENDURE);
		SetTimming(eOPTION_TYPE_INFO.STUN_ON, OPTION_ACT_TIMMING.ATTACK_AFTER);
		SetTimming(eOPTION_TYPE_INFO.KNOCK_BACK_ON, OPTION_ACT_TIMMING.ATTACK_AFTER);

		// A type loaded from the table but missing from the list above keeps NONE; it is only
		// logged, not removed.
		foreach (KeyValuePair<eOPTION_TYPE_INFO, OPTIONTYPE_INFO> kvp in m_listOptionActTimming)
		{
			if (kvp.Value.eActiveTimming == OPTION_ACT_TIMMING.NONE) {
				MessageManager.LogError("Need set option timming {0}", kvp.Value.eOptionType.ToString());
			}
		}

		return true;
	}

	public void AddOptionTypeData(OPTIONTYPE_INFO data)
	{
		// The first row for a type wins; later duplicates are logged and dropped.
		if (m_listOptionActTimming.ContainsKey (data.eOptionType)) {
			MessageManager.LogError ("Exist OptionTypeData {0}", data.eOptionType.ToString());
			return;
		}
		
		m_listOptionActTimming[data.eOptionType] = data;
	}

	/// <summary>
	/// Returns null, with a logged error, for an unknown type; SetTimming and GetOptionToolTipText
	/// both check for that null.
	/// </summary>
	public OPTIONTYPE_INFO GetOptionTypeData(eOPTION_TYPE_INFO eOptionType)
	{
		if (!m_listOptionActTimming.ContainsKey (eOptionType)) {
			MessageManager.LogError ("GetOptionTypeData Not Exist OptionTypeData {0}", eOptionType.ToString());
			return null;
		}

		return m_listOptionActTimming[eOptionType];
	}

	void SetTimming(eOPTION_TYPE_INFO eOptionType, OPTION_ACT_TIMMING eActiveTimming)
	{
		OPTIONTYPE_INFO data = GetOptionTypeData (eOptionType);
		if (data == null)
			return;
		data.eActiveTimming = eActiveTimming;
	}

	/// <summary>
	/// An unknown type yields NONE, which SkillInfo.ActiveSkill treats as "skip this option".
	/// </summary>
	public OPTION_ACT_TIMMING GetTimming(eOPTION_TYPE_INFO optionType)
	{
		if (!m_listOptionActTimming.ContainsKey (optionType)) {
			MessageManager.LogError("GetTimming Not Exist {0}", optionType.ToString());
			return OPTION_ACT_TIMMING. NONE;
		}

		return m_listOptionActTimming[optionType].eActiveTimming;
	}

	/// <summary>
	/// Builds "&lt;localized name&gt; &lt;value&gt;". Returns an empty string when the type has no
	/// entry.
	/// </summary>
	public string GetOptionToolTipText(eOPTION_TYPE_INFO eOptionType, int value)
	{
		OPTIONTYPE_INFO typeData = CSingleton<OptionManager>.Instance.GetOptionTypeData (eOptionType);
		if (typeData == null)
			return string.Empty;

		string valueText = string.Empty;

		// 타입에 따른 처리
		switch (eOptionType) {
		// These values are stored in hundredths of a percent. For example, 1250 becomes 12.5 and
		// is shown as "12.5%".
		case eOPTION_TYPE_INFO.BUFF_HP_SUCKING_P:
		case eOPTION_TYPE_INFO.BUFF_STUN_RATE:
		case eOPTION_TYPE_INFO.BUFF_KNOCK_BACK_RATE:
		case eOPTION_TYPE_INFO.HP_SUCKING_P:
		case eOPTION_TYPE_INFO.HEAL_P_ATTACK:
		case eOPTION_TYPE_INFO.ENDURE_HEAL_P:
		case eOPTION_TYPE_INFO.ATTACK_DAMAGE_P:
		case eOPTION_TYPE_INFO.ENDURE_DAMAGE_P:
		case eOPTION_TYPE_INFO.BUFF_CRITICAL_RATE:
		case eOPTION_TYPE_INFO.BUFF_CRITICAL_DAMAGE:
		case eOPTION_TYPE_INFO.BUFF_ATTACK_P:
		case eOPTION_TYPE_INFO.BUFF_DEFENSE_P:
		case eOPTION_TYPE_INFO.BUFF_MAX_HP_P:
			valueText = string.Format("{0}%", (float)(value/100f));
			break;
		// On/off effects show no number, so the result is the name followed by a trailing space.
		case eOPTION_TYPE_INFO.STUN_ON:
		case eOPTION_TYPE_INFO.KNOCK_BACK_ON:
			valueText = string.Empty;
			break;
		default:
			valueText = string.Format("{0}", value);
			break;
		}
		// The name comes from the OPTION_TYPE_INFO text category, using the entry's TextKey.
		return string.Format("{0} {1}", CSingleton<TextManager>.Instance.GetText(eTEXT.OPTION_TYPE_INFO, typeData.TextKey), valueText);
	}
}
