/*
 * Turns each row of battle/optiontype_info into an OPTIONTYPE_INFO and registers it with
 * OptionManager, skipping any row whose name does not match an option type.
 */
using UnityEngine;

public class OPTIONTYPE_INFO
{
	public eOPTION_TYPE_INFO eOptionType;
	/// <summary>
	/// Not read from the table; OptionManager.Initialize sets it after loading.
	/// </summary>
	public OPTION_ACT_TIMMING eActiveTimming;
	public bool IsAbnormalSkillRate;
	public int TextKey;
	public string BuffIcon = string.Empty;

	public OPTIONTYPE_INFO()
	{
	}

	public void SetData(CDataReader.Row row)
	{
		int index = 0;

		int optionType = 0;
		string strOptionType = string.Empty;
		int skillRate = 0;

		row.GetColumn (index++, out optionType);
		row.GetColumn (index++, out strOptionType);
		row.GetColumn (index++, out skillRate);
		row.GetColumn (index++, out BuffIcon);
		row.GetColumn (index++, out TextKey);
		// Any positive value makes the option subject to the skill's shared AbnormalRate roll in
		// SkillInfo.
		IsAbnormalSkillRate = skillRate > 0;
		
		// Compares names exactly, including case, over values 1 to 28. A name with no match leaves
		// eOptionType at NONE, and the table then skips that row.
		for (int i = 1; i < 29; ++i)
		{
			if (((eOPTION_TYPE_INFO)i).ToString () == strOptionType) {
				eOptionType = (eOPTION_TYPE_INFO)i;
				break;
			}
		}

		if (eOptionType == eOPTION_TYPE_INFO.NONE) {
			MessageManager.LogError("OPTIONTYPE_INFO NotExist {0}", strOptionType);
		}
	}
}

public class Table_OPTIONTYPE_INFO : CTableBase
{
	public Table_OPTIONTYPE_INFO() : base("battle/optiontype_info", true)
	{
	}
	
	public override bool ParseDataFromNDT(CDataReader dr)
	{		
		foreach (CDataReader.Row row in dr)
		{
			OPTIONTYPE_INFO data = new OPTIONTYPE_INFO ();
			data.SetData (row);

			if (data.eOptionType == eOPTION_TYPE_INFO.NONE)
				continue;

			CSingleton<OptionManager>.Instance.AddOptionTypeData (data);
		}
		
		return true;
	}
}
