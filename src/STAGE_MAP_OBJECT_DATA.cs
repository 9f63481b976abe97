/*
 * Loads the placed objects of jump-run stages from the table at DefinePath.MapObjDataPath and
 * writes them back out for the stage editor. Table_MAP_OBJECT_DATA parses each row through SetData
 * and passes it to JumpRunMapManager. GetFileTitleString and GetSaveString produce a header line
 * and one tab-separated line per object, both in the same sixteen-column order.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// One placed object of a jump-run stage. GetSaveString writes the columns in the order SetData
/// reads them, enums by name, so the stage editor's file loads back as it was saved.
/// </summary>
public class STAGE_MAP_OBJECT_DATA
{
	public int Stage;
	public eSTAGE_TYPE eStageType = eSTAGE_TYPE.NORMAL;
	public int Subindex;
	public eMAP_OBJ_TYPE eObjType = eMAP_OBJ_TYPE.DIE_BLOCK;
	public float PosX;
	public float PosY;
	public float RotationZ;
	public float Width;
	public float Heigh;
	public float fParam;
	public string strParam = string.Empty;
	public string ObjName = string.Empty;
	public string AtlasName = string.Empty;
	public string SpriteName = string.Empty;
	public eMAP_OBJ_TEXTURE_TYPE eTexType = eMAP_OBJ_TEXTURE_TYPE.NGUI_SPRITE;
	public int Depth;

	/// <summary>
	/// The header names match the fields and follow GetSaveString's column order.
	/// </summary>
	public static string GetFileTitleString()
	{
		return "Stage\teStageType\tSubindex\teObjType\tPosX\tPosY\tRotationZ\tWidth\tHeigh\tfParam\tstrParam\tObjName\tAtlasName\tSpriteName\teTexType\tDepth";
	}

	public string GetSaveString()
	{
		// InvariantCulture keeps a float such as 1.5 from being written as 1,5 under a culture
		// with a comma decimal mark. String fields are written as they are, so a tab in strParam,
		// ObjName, AtlasName or SpriteName would shift every later column.
		return string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t{15}",
			Stage, eStageType, Subindex, eObjType, PosX, PosY, RotationZ, Width, Heigh, fParam, strParam, ObjName, AtlasName, SpriteName, eTexType, Depth);
	}

	public void SetData(CDataReader.Row row)
	{
		int index = 0;
		string stageType = string.Empty;
		string objType = string.Empty;
		string texType = string.Empty;
		row.GetColumn(index++, out Stage);
		row.GetColumn(index++, out stageType);
		row.GetColumn(index++, out Subindex);
		row.GetColumn(index++, out objType);
		row.GetColumn(index++, out PosX);
		row.GetColumn(index++, out PosY);
		row.GetColumn(index++, out RotationZ);
		row.GetColumn(index++, out Width);
		row.GetColumn(index++, out Heigh);
		row.GetColumn(index++, out fParam);
		row.GetColumn(index++, out strParam);
		row.GetColumn(index++, out ObjName);
		row.GetColumn(index++, out AtlasName);
		row.GetColumn(index++, out SpriteName);
		row.GetColumn(index++, out texType);
		row.GetColumn(index++, out Depth);

		// Enum values start at 1; an unknown name keeps the default.
		for (int i = 1; i <= (int)eSTAGE_TYPE.VERY_HARD; i++)
		{
			if (((eSTAGE_TYPE)i).ToString() == stageType) eStageType = (eSTAGE_TYPE)i;
		}
		// Object and texture types follow the same rule: a blank or unknown name leaves DIE_BLOCK
		// or NGUI_SPRITE.
		for (int i = 1; i <= (int)eMAP_OBJ_TYPE.GOLD; i++)
		{
			if (((eMAP_OBJ_TYPE)i).ToString() == objType) eObjType = (eMAP_OBJ_TYPE)i;
		}
		for (int i = 1; i <= (int)eMAP_OBJ_TEXTURE_TYPE.PREFEB; i++)
		{
			if (((eMAP_OBJ_TEXTURE_TYPE)i).ToString() == texType) eTexType = (eMAP_OBJ_TEXTURE_TYPE)i;
		}
	}
}

public class Table_MAP_OBJECT_DATA : CTableBase
{
	public Table_MAP_OBJECT_DATA() : base(DefinePath.MapObjDataPath, true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			STAGE_MAP_OBJECT_DATA data = new STAGE_MAP_OBJECT_DATA();
			data.SetData(row);

			CSingleton<JumpRunMapManager>.Instance.AddMapObjData(data);
		}

		return true;
	}
}
