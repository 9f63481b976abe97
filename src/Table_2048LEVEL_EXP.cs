/*
 * Loads level experience rows: each row becomes a _2048LEVEL_EXP that is passed to the _2048User
 * singleton through AddLevelExp, and parsing returns true.
 */
using UnityEngine.UI;

public class Table_2048LEVEL_EXP : CTableBase
{
	public Table_2048LEVEL_EXP() : base ("level_exp", true)
	{
	    
	}

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            _2048LEVEL_EXP info = new _2048LEVEL_EXP();
            info.SetData(row);
            CSingleton<_2048User>.Instance.AddLevelExp(info);
        }

        return true;
    }
}
