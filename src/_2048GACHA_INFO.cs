/*
 * Loads top-level gacha entries into _2048GachaManager. It maps a numeric type to eGACHA_GET_TYPE,
 * and maps ItemCode to an eGACHA_REWARD in the same way _2048GACHA_DETAIL does for its GachaCode.
 */
using UnityEngine;

public class _2048GACHA_INFO
{
    public int index = 0;
    public eGACHA_GET_TYPE eGachaGetType;
    public string ItemCode = string.Empty;
    public int Rate = 0;
    public eGACHA_REWARD eRewardType = eGACHA_REWARD.MAX;
    public string ItemIconPrefPath = string.Empty;
    /// <summary>
    /// Text key for the item's display name.
    /// </summary>
    public int ItemNameTextKey = 0;

    public _2048GACHA_INFO()
    {

    }

    public void SetData(CDataReader.Row row)
    {
        int column = 0;
        int type = 0;

        row.GetColumn(column++, out index);
        row.GetColumn(column++, out type);
        row.GetColumn(column++, out ItemCode);
        row.GetColumn(column++, out Rate);
        row.GetColumn(column++, out ItemIconPrefPath);
        row.GetColumn(column++, out ItemNameTextKey);

        // A type of 1 gives GOLD and 2 gives CASH, and any other number leaves eGachaGetType at
        // its default.
        if(type == 1)
        {
            eGachaGetType = eGACHA_GET_TYPE.GOLD;
        }
        else if(type == 2)
        {
            eGachaGetType = eGACHA_GET_TYPE.CASH;
        }

        // ItemCode is matched against the names of eGACHA_REWARD values 0 to 5. With no match,
        // eRewardType stays MAX and the error below is logged with this row's index.
        for (int i = 0; i < 6; ++i)
        {
            string temp = ((eGACHA_REWARD)i).ToString();
            if (temp == ItemCode)
            {
                eRewardType = (eGACHA_REWARD)i;
            }
        }

        if (eRewardType == eGACHA_REWARD.MAX)
        {
            MessageManager.LogError("_2048GACHA_DETAIL RewardType Max index {0}", index);
        }
    }

}

public class Table_2048GACHA_INFO : CTableBase
{
    public Table_2048GACHA_INFO ()
		: base ("gacha/gacha_info", true) 
	{
	
	}
	public override bool ParseDataFromNDT (CDataReader dr) 
	{
		foreach (CDataReader.Row row in dr) 
		{
            _2048GACHA_INFO data = new _2048GACHA_INFO();
            data.SetData(row);

            CSingleton<_2048GachaManager>.Instance.AddGachaData(data);
		}
		
		return true;
	}
}
