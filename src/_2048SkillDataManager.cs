/*
 * Reads rows from the skill/skill_info table into SkillData objects and registers each one with
 * SkillManager2 by type. Columns are read in a fixed order, then the code string is mapped to a
 * skill type. A code that is not in the list is matched against enum names, and one that still has
 * no match stays MAX and is logged.
 */
using UnityEngine;

public class SkillData
{
	public e2048SKILL_TYPE eSkillType = e2048SKILL_TYPE.MAX;
	public string SkillCode = string.Empty;
	public string SkillIcon = string.Empty;
	public int SkillName = 0;
	public int SkillTitle = 0;
	public int SkillDesc = 0;
	public int MyInfoSkillDesc = 0;
	public int[] SpaceShopGradeAddBuff = new int[5];

	public void SetData(CDataReader.Row row)
	{
		// The read order must match the table's columns: code, icon, name, title, description,
		// info description, then five grade buff values.
		int pos = 0;
		row.GetColumn(pos++, out SkillCode);
		row.GetColumn(pos++, out SkillIcon);
		row.GetColumn(pos++, out SkillName);
		row.GetColumn(pos++, out SkillTitle);
		row.GetColumn(pos++, out SkillDesc);
		row.GetColumn(pos++, out MyInfoSkillDesc);
		row.GetColumn(pos++, out SpaceShopGradeAddBuff[0]);
		row.GetColumn(pos++, out SpaceShopGradeAddBuff[1]);
		row.GetColumn(pos++, out SpaceShopGradeAddBuff[2]);
		row.GetColumn(pos++, out SpaceShopGradeAddBuff[3]);
		row.GetColumn(pos++, out SpaceShopGradeAddBuff[4]);
	
		if(SkillCode == "BOMB")
			eSkillType = e2048SKILL_TYPE.BOMB;
		else if(SkillCode == "AUTO")
			eSkillType = e2048SKILL_TYPE.AUTO_PLAY;
		else if(SkillCode == "EXPBUFF")
			eSkillType = e2048SKILL_TYPE.EXP_BUFF;
		else if(SkillCode == "GOLDBUFF")
			eSkillType = e2048SKILL_TYPE.GOLD_EXP_BUFF;
		else if(SkillCode == "UPGRADE")
			eSkillType = e2048SKILL_TYPE.UPGRADE_BUILGIND;
		else if(SkillCode == "POTION")
			eSkillType = e2048SKILL_TYPE.GOLD_EXP_BUFF;
		else
		{
			for( int i = 0; i < (int)e2048SKILL_TYPE.MAX; ++i )
			{
				// The match is an exact, case-sensitive comparison with the enum member's name.
				if( ((e2048SKILL_TYPE)i).ToString().Equals( SkillCode ) )
					eSkillType = ((e2048SKILL_TYPE)i);
			}
		}
		
		if( eSkillType == e2048SKILL_TYPE.MAX )
		{
			MessageManager.LogError("_2048SKILL_DATA eSkillType Max, SkillCode {0}",SkillCode);	
		}
	}
}

public class Table_2048SKILL_DATA : CTableBase
{
	const string __TextFileLocation = "skill/skill_info";

	public Table_2048SKILL_DATA()
		: base(__TextFileLocation, true)
	{
	}

	public override bool ParseDataFromNDT( CDataReader dr )
	{
		foreach(var row in dr)
		{
			var data = new SkillData();
			data.SetData(row);
			// Each row is registered as soon as it is parsed, so duplicate types are rejected in
			// table order.
			CSingleton<SkillManager2>.Instance.AddSkillData( data );
		}
		return true;
	}
}
