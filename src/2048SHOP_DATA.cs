/*
 * Reads rows of the shop_info table into shop entries and registers them with the _2048ShopManager
 * singleton. During SetData, each row is joined to its detail record by ItemCode. Detail rows must
 * therefore already be registered with the manager before this table is parsed. A row whose detail
 * lookup fails is logged and skipped rather than added.
 */
using UnityEngine;

public class _2048SHOP_DATA
{

    public string					ItemCode		= string.Empty;
    public int						BitIndex;
    
    public string					Product_ID		= string.Empty;
    public int						TextKey;
    public int						Shop_DESC;
    public string					ShopIcon		= string.Empty;
    public string					PopupImage		= string.Empty;
    public string					PackImage		= string.Empty;

    public _2048SHOP_DETAIL_DATA    DetailData;
    // INFO DATA
    public void SetData( CDataReader.Row row )
    {
        int col = 0;
        row.GetColumn( col++, out ItemCode );
        row.GetColumn( col++, out BitIndex );
        row.GetColumn( col++, out Product_ID );
        row.GetColumn( col++, out TextKey );
        // Column 4 is skipped, so ShopIcon comes from column 5 and Shop_DESC from column 6; the
        // read order must match the table layout exactly, including this gap.
        col++;
        row.GetColumn( col++, out ShopIcon );
        row.GetColumn( col++, out Shop_DESC );
        row.GetColumn( col++, out PopupImage );
        row.GetColumn( col++, out PackImage );

        DetailData = CSingleton<_2048ShopManager>.Instance.GetShopDetailData( ItemCode );

        if ( DetailData == null )
        {
            MessageManager.LogError( "Error Load _2048SHOP_DATA {0}", ItemCode );
        }
    }

}

/// <summary>
/// 2048_SHOP_INFO
/// SHOP 정보
/// </summary>
public class Table_2048SHOP_DATA : CTableBase
{
    // CONSTRUCTOR
    public Table_2048SHOP_DATA()
        : base("shop/shop_info", true)
    {

    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach ( CDataReader.Row row in dr )
        {
            _2048SHOP_DATA Data = new _2048SHOP_DATA();
            Data.SetData( row );

            // A missing detail record was already logged in SetData; the entry is dropped here so
            // the manager only holds entries with DetailData set.
            if ( Data.DetailData == null ) continue;

            CSingleton<_2048ShopManager>.Instance.AddShopData( Data );
        }

        return true;
    }
}
