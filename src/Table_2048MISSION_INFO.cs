/*
 * Loads the mission table, building one _2048MISSION_INFO per reader row and adding it to the
 * _2048QuestManager singleton, which keys missions by map code and index.
 */
using UnityEngine.UI;

public class Table_2048MISSION_INFO : CTableBase
{
	public Table_2048MISSION_INFO() : base ("quest/mission_info", true)
	{
	    
	}

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            _2048MISSION_INFO info = new _2048MISSION_INFO();
            info.SetData(row);
            CSingleton<_2048QuestManager>.Instance.AddMissionData(info);
        }

        return true;
    }
}
