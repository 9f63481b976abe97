/*
 * Reads rows of shop_itemicon_info into icon entries that tie an eSHOP_ICON type to an icon image
 * and an item-name text key, then registers each with _2048ShopManager. The type column is parsed
 * with System.Enum.Parse. That call throws on text that is neither a member name nor a number, so
 * such a row never reaches the MAX check.
 */
using UnityEngine;

public class _2048SHOP_ICON_DATA
{
	public	eSHOP_ICON			eType		= eSHOP_ICON.MAX;
	public	string				IconImage	= string.Empty;
    public int ItemName = 0;
	
	public void SetData ( CDataReader.Row row )
	{
		int col = 0;
        string strType = string.Empty;
		row.GetColumn (col++, out strType );
		row.GetColumn (col++, out IconImage );
        row.GetColumn( col++, out ItemName );

		eType = ( eSHOP_ICON )System.Enum.Parse( typeof(eSHOP_ICON), strType );

        // Only a row whose type column names MAX itself reaches this log.
        if ( eType == eSHOP_ICON.MAX )
        {
            MessageManager.LogError( "_2048SHOP_ICON_DATA {0}", eType.ToString() );
        }
	}
}

public class Table_2048SHOP_ICON_DATA : CTableBase
{
	public Table_2048SHOP_ICON_DATA() : base("shop/shop_itemicon_info", true)
	{
		
	}
	
	public override bool ParseDataFromNDT( CDataReader dr )
	{
		foreach ( CDataReader.Row row in dr )
        {
            _2048SHOP_ICON_DATA Data = new _2048SHOP_ICON_DATA();
            Data.SetData( row );

            CSingleton<_2048ShopManager>.Instance.AddShopIconData( Data );
        }

		return true;
	}
}
