/*
 * Parses shop_data rows into SHOP_DATA and hands each row to ShopManager, taking the shop type
 * from the row's name matched against every eSHOP_TYPE below MAX.
 */
using UnityEngine;

/// <summary>
/// One shop upgrade row. Columns: shop type name (eSHOP_TYPE), ShopIcon, ShopTitle, ValueTextCode.
/// </summary>
public class SHOP_DATA
{
	public eSHOP_TYPE eShopType = eSHOP_TYPE.MAX;
	public string ShopIcon = string.Empty;
	public int ShopTitle;
	public int ValueTextCode;

	public void SetData(CDataReader.Row row)
	{
		int index = 0;
		string shopType = string.Empty;
		row.GetColumn(index++, out shopType);
		row.GetColumn(index++, out ShopIcon);
		row.GetColumn(index++, out ShopTitle);
		row.GetColumn(index++, out ValueTextCode);

		for (int i = 0; i < (int)eSHOP_TYPE.MAX; i++)
		{
			if (((eSHOP_TYPE)i).ToString() == shopType) eShopType = (eSHOP_TYPE)i;
		}
		// MAX stays as the marker of an unmatched name; such a row is logged but still added to
		// ShopManager.
		if (eShopType == eSHOP_TYPE.MAX) MessageManager.LogError("SHOP_DATA Error eSHOP_TYPE {0}", shopType);
	}
}

public class Table_SHOP_DATA : CTableBase
{
	public Table_SHOP_DATA() : base("shop/shop_data", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			SHOP_DATA data = new SHOP_DATA();
			data.SetData(row);

			CSingleton<ShopManager>.Instance.AddShopData(data);
		}

		return true;
	}
}
