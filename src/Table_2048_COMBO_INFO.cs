/*
 * Loads combo rows, turning each one into a _2048COMBO_INFO and registering it with the
 * _2048MapManager singleton through AddComboData; parsing returns true.
 */
using UnityEngine.UI;

public class Table_2048_COMBO_INFO : CTableBase
{
    public Table_2048_COMBO_INFO() : base("Map/combo_info", true)
	{
	    
	}

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            _2048COMBO_INFO info = new _2048COMBO_INFO();
            info.SetData(row);
            CSingleton<_2048MapManager>.Instance.AddComboData(info);
        }

        return true;
    }
}
