using UnityEngine;

/// <summary>
/// One dungeon stage. Columns: Index, DungeonTextKey, Map_CommentTextKey, Map_BackGround, Level,
/// EnemyCharCode, LevelUpMoney.
/// </summary>
public class DUNGEON_STAGE
{
	public int Index;
	public int DungeonTextKey;
	public int Map_CommentTextKey;
	public string Map_BackGround = string.Empty;
	/// <summary>
	/// The stage's starting level; monsters come at the dungeon's current level.
	/// </summary>
	public int Level;
	public string EnemyCharCode = string.Empty;
	public long LevelUpMoney;

	public void SetData(CDataReader.Row row)
	{
		int index = 0;
		row.GetColumn(index++, out Index);
		row.GetColumn(index++, out DungeonTextKey);
		row.GetColumn(index++, out Map_CommentTextKey);
		row.GetColumn(index++, out Map_BackGround);
		row.GetColumn(index++, out Level);
		row.GetColumn(index++, out EnemyCharCode);
		row.GetColumn(index++, out LevelUpMoney);
	}

	/// <summary>
	/// Money for one dungeon level; 0 means the stage cannot be raised.
	/// </summary>
	public long GetLevelUpMoney()
	{
		return LevelUpMoney;
	}
}

public class Table_DUNGEON_STAGE : CTableBase
{
	public Table_DUNGEON_STAGE() : base("dungeon/dungeon_stage", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			DUNGEON_STAGE data = new DUNGEON_STAGE();
			data.SetData(row);

			CSingleton<DungeonManager>.Instance.AddDungeonStageData(data);
		}

		return true;
	}
}
