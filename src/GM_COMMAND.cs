/*
 * Reads GM command rows, each an index followed by a command string, and registers every row with
 * GMCommand in table order.
 */
using UnityEngine;

public class GM_COMMAND
{
    public int Index = 0;
    public string Command = string.Empty;

    public GM_COMMAND()
    {

    }
    public void SetData(CDataReader.Row row)
    {
        int column = 0;

        row.GetColumn(column++, out Index);
        row.GetColumn(column++, out Command);
    }
}

public class Table_GM_COMMAND : CTableBase
{
	public Table_GM_COMMAND ()
		: base ("gm_command", true) 
	{
	
	}
	public override bool ParseDataFromNDT (CDataReader dr) 
	{
		foreach (CDataReader.Row row in dr) 
		{
            GM_COMMAND data = new GM_COMMAND();
            data.SetData(row);

            CSingleton<GMCommand>.Instance.AddGMCommandData(data);
		}
		
		return true;
	}
}
