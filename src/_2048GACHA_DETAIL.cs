/*
 * Loads gacha reward detail rows and adds each one to _2048GachaManager. SetData turns a numeric
 * purchase type into eGACHA_GET_TYPE and matches the gacha code text against eGACHA_REWARD names.
 * GetItemName later builds a display name from a spaceship record or from shop icon text,
 * depending on that reward type.
 */
using UnityEngine;

public class _2048GACHA_DETAIL
{
    public int index = 0;
    public eGACHA_GET_TYPE eGachaGetType;
    public string GachaCode = string.Empty;
    public string RewardItem = string.Empty;
    public int Reward_Count = 0;
    public int Rate = 0;
    /// <summary>
    /// Starts as MAX, which marks a code that matched no reward name.
    /// </summary>
    public eGACHA_REWARD eRewardType = eGACHA_REWARD.MAX;
    public string IconImg = string.Empty;

    public _2048GACHA_DETAIL()
    {
        
    }
    
	public void SetData(CDataReader.Row row)
    {
        int column = 0;
        int type = 0;

        row.GetColumn(column++, out index);
        row.GetColumn(column++, out type);
        row.GetColumn(column++, out GachaCode);
        row.GetColumn(column++, out RewardItem);
        row.GetColumn(column++, out Reward_Count);
        row.GetColumn(column++, out Rate);
        row.GetColumn(column++, out IconImg);

        // A type of 1 maps to GOLD and 2 maps to CASH, and any other value leaves eGachaGetType at
        // its default.
        if (type == 1)
        {
            eGachaGetType = eGACHA_GET_TYPE.GOLD;
        }
        else if (type == 2 )
        {
            eGachaGetType = eGACHA_GET_TYPE.CASH;
        }

        // Only enum values 0 to 5 are compared. The loop does not stop early, but enum member
        // names are distinct, so at most one of them matches.
        for(int i = 0; i < 6; ++i)
        {
            string temp = ((eGACHA_REWARD)i).ToString();
            if( temp == GachaCode )
            {
                eRewardType = (eGACHA_REWARD)i;
            }
        }

        if (eRewardType == eGACHA_REWARD.MAX)
        {
            MessageManager.LogError("_2048GACHA_DETAIL RewardType Max index {0}", index);
        }
    }

    public string GetItemName()
    {
        if (eGACHA_REWARD.GACHASPACESHIP == eRewardType)
        {
            _2048SPACESHIP_INFO data = CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(RewardItem);
            if (null != data)
            {
                return data.GetSpaceShipName();
            }
        }
        else
        {
            // For non-spaceship rewards, RewardItem is compared with the names of eSHOP_ICON
            // values 0 to 6, and the first match supplies the text key for the name.
            for(int i = 0; i < 7; ++i)
            {
                if (RewardItem == ((eSHOP_ICON)i).ToString())
                {
                    _2048SHOP_ICON_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopIconData((eSHOP_ICON)i);
                    return CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.ItemName);
                }
            }
        }
        

        // Reached when a spaceship record is missing or no shop icon name matches.
        return string.Empty;
    }
}

public class Table_2048GACHA_DETAIL : CTableBase
{
    public Table_2048GACHA_DETAIL ()
		: base ("gacha/gacha_detail", true) 
	{
	
	}
	public override bool ParseDataFromNDT (CDataReader dr) 
	{
		foreach (CDataReader.Row row in dr) 
		{
            _2048GACHA_DETAIL data = new _2048GACHA_DETAIL();
            data.SetData(row);

            CSingleton<_2048GachaManager>.Instance.AddGachaDetailData(data);
		}
		
		return true;
	}
}
