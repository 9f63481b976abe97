/*
 * Turns each row of battle/battleskill_detail into a BATTLESKILL_DETAIL, including up to five
 * parsed skill options, and attaches it to its base skill through SkillManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class BATTLESKILL_DETAIL
{
	public int SkillUnique;
	public int Level;
	public long ActionTime;
	public long DurationTime;
	public float AttackSpeed;
	public float Range;
	public float CoolTime;
	public long NeedMP;
	public long NeedSkillPoint;
	public float DamageRadius;
	public int AbnormalRate;

	public int SkillUseRate;

	/// <summary>
	/// Holds only the option pairs that passed the checks in SetData, in column order; SkillInfo
	/// relies on this order.
	/// </summary>
	public List<SkillOption> listSkillOption;

	public BATTLESKILL_DETAIL()
	{
		listSkillOption = new List<SkillOption> ();
		Init ();
	}

	void Init()
	{
		SkillUnique = 0;
		Level = 0;
		ActionTime = 0;
		DurationTime = 0;
		AttackSpeed = 0.0f;
		Range = 0.0f;
		CoolTime = 0.0f;
		NeedMP = 0;
		NeedSkillPoint = 0;
		AbnormalRate = 0;
		DamageRadius = 0.0f;
		SkillUseRate = 0;
	}

	public void SetData(CDataReader.Row row)
	{
		Init ();
		int index = 0;
		
		row.GetColumn (index++, out SkillUnique);
		row.GetColumn (index++, out Level);
		row.GetColumn (index++, out ActionTime);
		row.GetColumn (index++, out DurationTime);
		row.GetColumn (index++, out AttackSpeed);
		row.GetColumn (index++, out Range);
		row.GetColumn (index++, out CoolTime);
		row.GetColumn (index++, out NeedMP);
		row.GetColumn (index++, out NeedSkillPoint);
		row.GetColumn (index++, out DamageRadius);
		row.GetColumn (index++, out AbnormalRate);

		string buffTypeStr = string.Empty;
		int buffValue = 0;
		// Five type/value pairs always consume ten columns, even when a pair is skipped.
		// AbnormalRate is at index 10, the pairs occupy 11 to 20, and SkillUseRate is read from
		// 21.
		for (int i = 0; i < 5; ++i) {
			row.GetColumn (index++, out buffTypeStr);
			row.GetColumn (index++, out buffValue);
			// An empty type name or a zero value skips the pair; an unrecognised name is skipped
			// below.
			if (buffTypeStr == string.Empty|| buffTypeStr == string.Empty || buffValue == 0)
				continue;

			eOPTION_TYPE_INFO optionType = SkillManager.GetOptionType(buffTypeStr);
			if (optionType == eOPTION_TYPE_INFO.NONE)
				continue;

			SkillOption option = new SkillOption ();
			option.SetOption(optionType, buffValue);

			listSkillOption.Add(option);
		}
		row.GetColumn (index++, out SkillUseRate);
	}
}

public class Table_BATTLESKILL_DETAIL : CTableBase
{
	public Table_BATTLESKILL_DETAIL() : base("battle/battleskill_detail", true)
	{
	}
	
	public override bool ParseDataFromNDT(CDataReader dr)
	{		
		foreach (CDataReader.Row row in dr)
		{
			BATTLESKILL_DETAIL data = new BATTLESKILL_DETAIL ();
			data.SetData (row);

			// Rows whose skill is not yet registered are logged and dropped, so the base table
			// must already be loaded.
			CSingleton<SkillManager>.Instance.AddSkillDetailData (data);
		}
		
		return true;
	}
}
