/*
 * Reads StageMapData rows into STAGE_MAP_DATA, matching each row's stage type name to eSTAGE_TYPE,
 * and hands every row to JumpRunMapManager in table order.
 */
using UnityEngine;

/// <summary>
/// A jump-run stage's backdrop. Columns: Stage, stage type name (eSTAGE_TYPE), BackGroundSpeed,
/// MiddleSpeed, BackGroundName, MiddleName, GoundName (textures under Images/BackGround/).
/// </summary>
public class STAGE_MAP_DATA
{
	public int Stage;
	public eSTAGE_TYPE eStageType = eSTAGE_TYPE.NORMAL;
	public float BackGroundSpeed;
	public float MiddleSpeed;
	public string BackGroundName = string.Empty;
	public string MiddleName = string.Empty;
	public string GoundName = string.Empty;

	public void SetData(CDataReader.Row row)
	{
		int index = 0;
		string stageType = string.Empty;
		row.GetColumn(index++, out Stage);
		row.GetColumn(index++, out stageType);
		row.GetColumn(index++, out BackGroundSpeed);
		row.GetColumn(index++, out MiddleSpeed);
		row.GetColumn(index++, out BackGroundName);
		row.GetColumn(index++, out MiddleName);
		row.GetColumn(index++, out GoundName);

		// Only the names of values 1 through VERY_HARD are compared; an empty or unknown name
		// leaves NORMAL.
		for (int i = 1; i <= (int)eSTAGE_TYPE.VERY_HARD; i++)
		{
			if (((eSTAGE_TYPE)i).ToString() == stageType) eStageType = (eSTAGE_TYPE)i;
		}
	}
}

public class Table_STAGE_MAP_DATA : CTableBase
{
	public Table_STAGE_MAP_DATA() : base("Map/StageMapData", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			STAGE_MAP_DATA data = new STAGE_MAP_DATA();
			data.SetData(row);

			// Rows are neither checked nor deduplicated here; JumpRunMapManager receives each one
			// as read.
			CSingleton<JumpRunMapManager>.Instance.AddMapData(data);
		}

		return true;
	}
}
