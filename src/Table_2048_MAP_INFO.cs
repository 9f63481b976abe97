/*
 * Loads map rows into _2048_MAP_INFO records and registers each one with the _2048MapManager
 * singleton through AddMapInfoData; parsing returns true.
 */
using UnityEngine.UI;

public class Table_2048_MAP_INFO : CTableBase
{
	public Table_2048_MAP_INFO() : base ("Map/map_info", true)
	{
	    
	}

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            _2048_MAP_INFO info = new _2048_MAP_INFO();
            info.SetData(row);
            CSingleton<_2048MapManager>.Instance.AddMapInfoData(info);
        }

        return true;
    }
}
