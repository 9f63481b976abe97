/// <summary>
/// Loads random option ranges for item groups. Each row's option code is resolved through
/// SkillManager. Rows that resolve to NONE are logged and left out of ItemManager. GetSkillOption
/// later builds a SkillOption whose value is rolled within the row's minimum and maximum.
/// </summary>
public class ITEM_OPTION_INFO
{
    public int ItemGroupUnique;

    public eOPTION_TYPE_INFO eOptionType;

    public int MinValue;

    public int MaxValue;

    public int Rate;

    public ITEM_OPTION_INFO()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        string optionCode = string.Empty;
        row.GetColumn(col++, out ItemGroupUnique);
        row.GetColumn(col++, out optionCode);
        row.GetColumn(col++, out MinValue);
        row.GetColumn(col++, out MaxValue);
        row.GetColumn(col++, out Rate);
        eOptionType = SkillManager.GetOptionType(optionCode);
        if (eOptionType == eOPTION_TYPE_INFO.NONE)
        {
            MessageManager.LogError("ITEM_OPTION_INFO Not Exists {0}", optionCode);
        }
    }

    public int GetRandomValue()
    {
        // With int arguments, UnityEngine.Random.Range excludes the upper bound, so adding 1 makes
        // MaxValue reachable. With Min 5 and Max 10 the result is 5 through 10.
        return UnityEngine.Random.Range(MinValue, MaxValue + 1);
    }

    public SkillOption GetSkillOption()
    {
        SkillOption skillOption = new SkillOption();
        // Each call rolls a fresh value, so two options built from the same row can differ.
        skillOption.SetOption(eOptionType, GetRandomValue());
        return skillOption;
    }
}

public class Table_ITEM_OPTION_INFO : CTableBase
{
    public Table_ITEM_OPTION_INFO() : base("Item/item_option_info", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_OPTION_INFO data = new ITEM_OPTION_INFO();
            data.SetData(row);
            if (data.eOptionType != eOPTION_TYPE_INFO.NONE)
            {
                CSingleton<ItemManager>.Instance.AddItemOptionInfoData(data);
            }
        }
        return true;
    }
}
