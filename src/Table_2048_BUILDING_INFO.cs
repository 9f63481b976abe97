/*
 * Loads building rows: each becomes a _2048_BUILDING_INFO, whose tile value is worked out while
 * parsing, and is registered with the _2048MapManager singleton through AddBuildingData.
 */
using UnityEngine.UI;

public class Table_2048_BUILDING_INFO : CTableBase
{
	public Table_2048_BUILDING_INFO() : base ("Map/building_info", true)
	{
	    
	}

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            _2048_BUILDING_INFO info = new _2048_BUILDING_INFO();
            info.SetData(row);
            CSingleton<_2048MapManager>.Instance.AddBuildingData(info);
        }

        return true;
    }
}
