/*
 * Reads rows of shop_popup_info into popup entries (index, item code, popup image) and registers
 * each with _2048ShopManager without validation. The table stores Index first, then ItemCode and
 * PopupImg, which differs from the field declaration order.
 */
using UnityEngine;

public class _2048SHOP_POPUP_DATA
{
	public string ItemCode								= string.Empty;
    public string PopupImg                              = string.Empty;

	public int	Index                                   = 0;
	
	public void SetData ( CDataReader.Row row )
	{
		int col = 0;
		row.GetColumn (col++, out Index );
        row.GetColumn( col++, out ItemCode );
        row.GetColumn( col++, out PopupImg );
	}
}

public class Table_2048SHOP_POPUP_DATA : CTableBase
{
	public Table_2048SHOP_POPUP_DATA() : base("shop/shop_popup_info", true)
	{
		
	}
	
	public override bool ParseDataFromNDT(CDataReader dr)
	{
		foreach(CDataReader.Row row in dr)
		{
			_2048SHOP_POPUP_DATA data = new _2048SHOP_POPUP_DATA();
			data.SetData(row);
			CSingleton<_2048ShopManager>.Instance.AddShopPopupData(data);
		}
		return true;
	}
}
