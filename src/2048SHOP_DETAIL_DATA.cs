/*
 * Reads rows of the shop_detail_info table into detail records holding a shop item's payment type,
 * price and rewards. Each row's prices are checked for consistency, and every row is registered
 * with _2048ShopManager, including rows whose checks logged errors. GetString turns the reward
 * counts into one display line joined by " + ".
 */
using UnityEngine;

public class _2048SHOP_DETAIL_DATA
{
    public string  ItemCode   = string.Empty;
    public int     GET_LIMIT  = 0;
    public int     Open_Level = 0;

    /// <summary>
    /// MAX acts as the unparsed value; it is kept when the payment-type column matches no enum
    /// name.
    /// </summary>
    public eSHOP_PAYMENT_TYPE ePaymentType = eSHOP_PAYMENT_TYPE.MAX;

    public int Gem  = 0;
    public int BonusGem = 0;
    public int Gold = 0;

    public int BOMB_ITEM      = 0;
    public int AUTO_ITEM      = 0;
    public int UPGRADE_BUILDING_ITEM = 0;
    public int GOLD_EXPBUF_ITEM      = 0;
    public int HEART_ITEM = 0;

    public long Need_GEM = 0;

    public long  Price    = 0;
    public float USDPrice = 0;


    public void SetData( CDataReader.Row row ) 
    {
        int col = 0;

        string strPaymentType = string.Empty;

        row.GetColumn( col++, out ItemCode );
        row.GetColumn( col++, out strPaymentType );
        // Compares the column text with the name of each enum member below MAX, exactly and
        // case-sensitively; e.g. "CASH" gives eSHOP_PAYMENT_TYPE.CASH, and text matching no name
        // leaves MAX.
        for ( int i = 0; i < (int)eSHOP_PAYMENT_TYPE.MAX; ++i )
        {
            if ( (( eSHOP_PAYMENT_TYPE )i ).ToString() == strPaymentType )
            {
                ePaymentType = ( eSHOP_PAYMENT_TYPE )i;
            }
        }

        if ( ePaymentType == eSHOP_PAYMENT_TYPE.MAX )
        {
            MessageManager.LogError( "ePaymentType == eSHOP_PAYMENT_TYPE.MAX {0}", ItemCode );
        }

        row.GetColumn( col++, out GET_LIMIT );
        row.GetColumn( col++, out Open_Level );

        row.GetColumn( col++, out Gem );
        row.GetColumn( col++, out BonusGem );
        row.GetColumn( col++, out Gold );

        row.GetColumn( col++, out BOMB_ITEM );
        row.GetColumn( col++, out AUTO_ITEM );
        // The table stores GOLD_EXPBUF_ITEM before UPGRADE_BUILDING_ITEM, the reverse of the field
        // order; the read order follows the table.
        row.GetColumn( col++, out GOLD_EXPBUF_ITEM );
        row.GetColumn( col++, out UPGRADE_BUILDING_ITEM );

        row.GetColumn( col++, out HEART_ITEM );

        row.GetColumn( col++, out Need_GEM );

        row.GetColumn( col++, out Price );
        row.GetColumn( col++, out USDPrice );

        if ( ePaymentType == eSHOP_PAYMENT_TYPE.MAX )
        {
            MessageManager.LogError( "ShopDetail Error ItemCode {0} Reason: ePaymentType = NONE", ItemCode );
        }
        
        // A cash item needs both a positive local Price and a positive USDPrice; e.g. Price 1200
        // with USDPrice 0 is logged.
        if ( ePaymentType == eSHOP_PAYMENT_TYPE.CASH )
        {
            if ( ( Price <= 0 || USDPrice <= 0.0f ) )
            {
                MessageManager.LogError( "ShopDetail Error ItemCode {0} Reason: Cash Type & Not Price", ItemCode );
            }
        }

        // A gem-paid item must state a positive Need_GEM cost.
        if ( ( ePaymentType == eSHOP_PAYMENT_TYPE.GEM ) && ( Need_GEM <= 0 ) )
        {
            MessageManager.LogError( "ShopDetail Error ItemCode {0} Reason: Gem Type & not Need_Gem", ItemCode );
        }

        //NEED_GEM아이템은 Price와 USD Price가 없어야 한다.
        if ( Need_GEM > 0 )
        {
            if ( Price > 0 || USDPrice > 0.0f )
            {
                MessageManager.LogError( "ShopDetail Error ItemCode {0} Reason: Need_GEM > 0 && (Price > 0 || USDPrice > 0)" , ItemCode );
            }
        }


        //가격이 있는 아이템은 예외처리
        if ( ( Price > 0 || USDPrice > 0.0f ) )
        {
            if ( Price <= 0 || USDPrice <= 0.0f )
            {
                MessageManager.LogError( "ShopDetail Error ItemCode {0} Reason: Price Error", ItemCode );
            }
        }
    }

    /// <summary>
    /// Appends each positive reward in a fixed order: gems (with bonus), gold, bomb, auto, gold-exp
    /// buff, upgrade building, hearts. bFirst puts " + " only between parts. Each count goes
    /// through StringTool.GetCommaNum and is followed by an interface text label. The result is
    /// empty when no reward is positive.
    /// </summary>
    public string GetString()
    {        
        string str = string.Empty;

        bool bFirst = true;

        if ( Gem > 0 )
        {
            // BonusGem is shown only inside the gem part, so a bonus with zero Gem produces no
            // text.
            if ( BonusGem > 0 )
            {
                // The gem part is assigned rather than appended because it is always the first
                // part.
                str = StringTool.GetCommaNum(Gem)+ " + " + StringTool.GetCommaNum(BonusGem) + " " + CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 60 );                
            }
            else
            {
                str = StringTool.GetCommaNum( Gem ) + " " + CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 60 );
            }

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

        if ( HEART_ITEM > 0 )
        {
            if ( bFirst == false )
            {
                str += " + ";
            }

            // The heart part is the count alone, with no text label after it.
            str += StringTool.GetCommaNum( HEART_ITEM );
            bFirst = false;
        }

        return str;
    }

}

/// <summary>
/// 2048_SHOP_DETAIL_INFO
/// SHOP 정보
/// </summary>
public class Table_2048SHOP_DETAIL_DATA : CTableBase
{
    // CONSTRUCTOR
    public Table_2048SHOP_DETAIL_DATA()
        : base("shop/shop_detail_info", true)
    {

    }

    /// <summary>
    /// Each row is registered whatever its validation found; the method returns true for any input,
    /// including an empty table.
    /// </summary>
    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach ( CDataReader.Row row in dr )
        {
            _2048SHOP_DETAIL_DATA Data = new _2048SHOP_DETAIL_DATA();
            Data.SetData( row );

            CSingleton<_2048ShopManager>.Instance.AddShopDetailData( Data );
        }

        return true;
    }
}
