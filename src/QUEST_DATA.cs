using UnityEngine;

/// <summary>
/// One step of a quest. Columns: Index, SubIndex, quest type name (eQUEST_TYPE), TitleTextKey,
/// ConditionTextKey, ConditionCount, RewardUnique, RewardGold.
/// </summary>
public class QUEST_DATA
{
	public int Index;
	public int SubIndex;
	public eQUEST_TYPE eQuestType = eQUEST_TYPE.NONE;
	public int TitleTextKey;
	public int ConditionTextKey;
	public int ConditionCount;
	public int RewardUnique;
	public long RewardGold;

	public void SetData(CDataReader.Row row)
	{
		int index = 0;
		string questType = string.Empty;
		row.GetColumn(index++, out Index);
		row.GetColumn(index++, out SubIndex);
		row.GetColumn(index++, out questType);
		row.GetColumn(index++, out TitleTextKey);
		row.GetColumn(index++, out ConditionTextKey);
		row.GetColumn(index++, out ConditionCount);
		row.GetColumn(index++, out RewardUnique);
		row.GetColumn(index++, out RewardGold);

		// An unknown name leaves NONE, so the quest shows in no tab.
		for (int i = 0; i < (int)eQUEST_TYPE.MAX; i++)
		{
			if (((eQUEST_TYPE)i).ToString() == questType) eQuestType = (eQUEST_TYPE)i;
		}
	}
}

public class Table_QUEST_DATA : CTableBase
{
	public Table_QUEST_DATA() : base("quest/quest_data", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			QUEST_DATA data = new QUEST_DATA();
			data.SetData(row);

			CSingleton<GameQuestManager>.Instance.AddQuestData(data);
		}

		return true;
	}
}
