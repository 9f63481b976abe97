/*
 * Parses the daily access reward table row by row into DailyAccessInfoData and passes each row to
 * DailyAccessInfoList. The existing random boxes are emptied before any row is added, so reloading
 * the table refills them rather than appending to old entries.
 */
using UnityEngine;

public class DailyAccessInfoData
{
    public int Index;
    public int Type;
    public string ItemCode = string.Empty;
    public int Count = 0;
    /// <summary>
    /// Prob is the weight passed, together with Index, into the RandomBox for this row's Type.
    /// </summary>
    public int Prob = 0;

    public DailyAccessInfoData()
    {
        
    }
    public void SetData(CDataReader.Row row)
    {
        int column = 0;

        row.GetColumn(column++, out Index);
        row.GetColumn(column++, out Type);
        row.GetColumn(column++, out ItemCode);
        row.GetColumn(column++, out Count);
        row.GetColumn(column++, out Prob);
    }
}

public class TABLE_DailyAccessInfoDATA : CTableBase
{
    public TABLE_DailyAccessInfoDATA()
        : base("daily_access_info", true)
	{
	
	}

	public override bool ParseDataFromNDT (CDataReader dr)
    {
        CSingleton<DailyAccessInfoList>.Instance.SetClearRandomBox();

        foreach (CDataReader.Row row in dr) 
		{
            DailyAccessInfoData temp = new DailyAccessInfoData();
            temp.SetData(row);
            
            CSingleton<DailyAccessInfoList>.Instance.SetData(temp);
		}
		
		return true;
	}
}
