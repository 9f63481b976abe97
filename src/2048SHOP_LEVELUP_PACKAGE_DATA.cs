/*
 * Reads rows of shop_levelpack_info into level-up package records (level, bit index, reward counts
 * and icon) and registers each with _2048ShopManager without validation. GetString turns a
 * record's rewards into one display line.
 */
using UnityEngine;

public class _2048SHOP_LEVELUP_PACKAGE_DATA
{
    public int Level        = 0;
    public int BitIndex     = 0;

    public int Gem  = 0;
    public int Gold = 0;
    public int BOMB_ITEM        = 0;
    public int AUTO_ITEM        = 0;
    public int GOLD_EXPBUF_ITEM = 0;
    public int UPGRADE_BUILDING_ITEM = 0;


    public string	ItemIcon		= string.Empty;


    /// <summary>
    /// Columns in order: Level, BitIndex, Gem, Gold, bomb, auto, gold-exp buff, upgrade building,
    /// icon. As in the detail table, the gold-exp buff column comes before upgrade building, unlike
    /// the field order.
    /// </summary>
    public void SetData( CDataReader.Row row )
    {
        int col = 0;

        row.GetColumn( col++, out Level );
        row.GetColumn( col++, out BitIndex );

        row.GetColumn( col++, out Gem );
        row.GetColumn( col++, out Gold );

        row.GetColumn( col++, out BOMB_ITEM );
        row.GetColumn( col++, out AUTO_ITEM );
        row.GetColumn( col++, out GOLD_EXPBUF_ITEM );
        row.GetColumn( col++, out UPGRADE_BUILDING_ITEM );

        row.GetColumn( col++, out ItemIcon );
    }

    /// <summary>
    /// Builds the reward line the same way as the shop detail record, but with no bonus gems and no
    /// hearts. For example, Gem 0, Gold 3000 and BOMB_ITEM 2 give the formatted 3000 with label 61,
    /// then " + ", then 2 with label 62. When all counts are zero the result is empty.
    /// </summary>
    public string GetString()
    {
        string str = string.Empty;

        bool bFirst = true;

        if ( Gem > 0 )
        {
            // The gem part is assigned rather than appended because nothing can come before it.
            str = StringTool.GetCommaNum( Gem ) + " " + CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 60 );
            bFirst = false;
        }

        if ( Gold > 0 )
        {
            if ( bFirst == false )
            {
                str += " + ";
            }
            str += StringTool.GetCommaNum( Gold ) + " " + CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 61 );
            bFirst = false;
        }

        if ( BOMB_ITEM > 0 )
        {
            if ( bFirst == false )
            {
                str += " + ";
            }
            str += StringTool.GetCommaNum( BOMB_ITEM ) + " " + CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 62 );
            bFirst = false;
        }

        if ( AUTO_ITEM > 0 )
        {
            if ( bFirst == false )
            {
                str += " + ";
            }
            str += StringTool.GetCommaNum( AUTO_ITEM ) + " " + CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 63 );
            bFirst = false;
        }

        if ( GOLD_EXPBUF_ITEM > 0 )
        {
            if ( bFirst == false )
            {
                str += " + ";
            }

            str += StringTool.GetCommaNum( GOLD_EXPBUF_ITEM ) + " " + CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 64 );
            bFirst = false;
        }

        if ( UPGRADE_BUILDING_ITEM > 0 )
        {
            if ( bFirst == false )
            {
                str += " + ";
            }

            str += StringTool.GetCommaNum( UPGRADE_BUILDING_ITEM ) + " " + CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 65 );
            bFirst = false;
        }

        return str;
    }
}

public class Table_2048SHOP_LEVELUP_PACKAGE_DATA : CTableBase
{
    // CONSTRUCTOR
	public Table_2048SHOP_LEVELUP_PACKAGE_DATA()
        : base("shop/shop_levelpack_info", true)
	{
		
	}

	/// <summary>
	/// Returns true for any input; every row is registered as read.
	/// </summary>
	public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach ( CDataReader.Row row in dr )
        {
            _2048SHOP_LEVELUP_PACKAGE_DATA Data = new _2048SHOP_LEVELUP_PACKAGE_DATA();
            Data.SetData( row );

            CSingleton<_2048ShopManager>.Instance.AddShopLevelUpPackage( Data );
        }

        return true;
    }
}
