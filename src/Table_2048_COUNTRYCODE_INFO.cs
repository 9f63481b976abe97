/*
 * Loads country code rows: every reader row is parsed into a _2048_COUNTRYCODE_INFO and passed to
 * the AddContyCodeData method of the _2048MapManager singleton.
 */
using UnityEngine.UI;

public class Table_2048_COUNTRYCODE_INFO : CTableBase
{
	public Table_2048_COUNTRYCODE_INFO() : base ("Map/countrycode_info", true)
	{
	
	}

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            _2048_COUNTRYCODE_INFO info = new _2048_COUNTRYCODE_INFO();
            info.SetData(row);
            CSingleton<_2048MapManager>.Instance.AddContyCodeData(info);
        }
        

        return true;
    }
}
