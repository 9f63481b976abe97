using UnityEngine;

/// <summary>
/// One shop level. Value and NeedMoney (gems) are indexed by eSHOP_TYPE. Columns: Level, then per
/// shop type in eSHOP_TYPE order its Value and NeedMoney.
/// </summary>
public class SHOP_COST
{
	public int Level;
	public int[] Value = new int[(int)eSHOP_TYPE.MAX];
	public long[] NeedMoney = new long[(int)eSHOP_TYPE.MAX];

	public void SetData(CDataReader.Row row)
	{
		int index = 0;
		row.GetColumn(index++, out Level);
		for (int i = 0; i < (int)eSHOP_TYPE.MAX; i++)
		{
			row.GetColumn(index++, out Value[i]);
			row.GetColumn(index++, out NeedMoney[i]);
		}
	}
}

public class Table_SHOP_COST : CTableBase
{
	public Table_SHOP_COST() : base("shop/shop_cost", true)
	{
	}

	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach (CDataReader.Row row in dr)
		{
			SHOP_COST data = new SHOP_COST();
			data.SetData(row);

			CSingleton<ShopManager>.Instance.AddShopCostData(data);
		}

		return true;
	}
}
