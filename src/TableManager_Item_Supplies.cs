/*
 * Loads consumable supply rows and registers each with ItemManager through AddItemInfoData.
 * Besides the shared id, text, type and image columns, a row carries a list of attribute codes, a
 * minimum product level, a supply kind and two plain integer parameters. The attribute codes and
 * the supply kind are upper-cased before use, while the type code goes through
 * ItemDefine.ItemTypeByCode.
 */
using System.Collections.Generic;

public class ITEM_SUPPLIES
{
    public int ItemUnique;

    public int TextKey;

    public string ImgCode = string.Empty;

    public eITEM_TYPE eItemType = eITEM_TYPE.NONE;

    public eSUPPLIES_TYPE eSuppliesType;

    public List<string> listATB = new List<string>();

    public int MinProductLevel;

    public int Param1;

    public int Param2;

    public ITEM_SUPPLIES()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        string itemTypeCode = string.Empty;
        string ignored = string.Empty;
        string atbCodes = string.Empty;
        string suppliesTypeCode = string.Empty;
        row.GetColumn(col++, out ItemUnique);
        row.GetColumn(col++, out TextKey);
        row.GetColumn(col++, out ignored);
        row.GetColumn(col++, out itemTypeCode);
        row.GetColumn(col++, out ImgCode);
        row.GetColumn(col++, out atbCodes);
        // The cell is split on spaces and plus signs, and the parts are stored upper-cased:
        // "fire+ice" becomes FIRE and ICE. An empty cell, or two separators side by side, adds an
        // empty entry.
        string[] atbs = atbCodes.Split(' ', '+');
        for (int i = 0; i < atbs.Length; i++)
        {
            listATB.Add(atbs[i].ToUpper());
        }
        row.GetColumn(col++, out MinProductLevel);
        row.GetColumn(col++, out suppliesTypeCode);
        suppliesTypeCode = suppliesTypeCode.ToUpper();
        // The upper-cased code is tested against values 0 to 3. Without a match, eSuppliesType
        // keeps its default of zero.
        for (int i = 0; i < 4; i++)
        {
            if (suppliesTypeCode == ((eSUPPLIES_TYPE)i).ToString())
            {
                eSuppliesType = (eSUPPLIES_TYPE)i;
                break;
            }
        }
        row.GetColumn(col++, out Param1);
        row.GetColumn(col++, out Param2);
        eItemType = ItemDefine.ItemTypeByCode(itemTypeCode);
    }
}

public class Table_ITEM_SUPPLIES : CTableBase
{
    public Table_ITEM_SUPPLIES() : base("Item/item_supplies", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_SUPPLIES data = new ITEM_SUPPLIES();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddItemInfoData(data);
        }
        return true;
    }
}
