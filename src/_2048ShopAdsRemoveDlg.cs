/*
 * Purchase dialog for one shop item. SetData stores the item and fills the title, description and
 * cost. OnClickBuy then passes the item's product ID to _2048Purchaser and closes the dialog. The
 * dialog type is registered with the grid manager while the dialog exists.
 */
using UnityEngine;
using CompleteProject;


public class _2048ShopAdsRemoveDlg : DlgBase {

    public UILabel      m_lbTitle;
    public UILabel      m_lbDescription;
    public UILabel      m_lbCost;
    public GameObject   m_gridObj;

    _2048SHOP_DATA      m_data;
    
    public void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048SHOP_ADS_REMOVE_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
        m_lbDescription.text = string.Empty;
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    public void SetData(_2048SHOP_DATA data)
    {
        m_data = data;
        m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.TextKey);
        m_lbDescription.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Shop_DESC);

        // A positive gem price takes precedence; otherwise the USD price is shown, so Need_GEM 0
        // with USDPrice 0.99 shows "0.99$".
        if (data.DetailData.Need_GEM > 0)
        {
            m_lbCost.text = StringTool.GetCommaNum(data.DetailData.Need_GEM) + "Gem";
        }else
        {
            m_lbCost.text = data.DetailData.USDPrice.ToString() + "$";
        }
    }

    public void OnClickBuy()
    {
        // Nothing happens until SetData has supplied an item.
        if (m_data == null)
            return;

        // An item with a purchase limit is refused once the save bit at its BitIndex is set; items
        // without a limit skip this check.
        if (m_data.DetailData.GET_LIMIT > 0 && _2048EventManager.m_shopBuySave.IsSave(m_data.BitIndex) == true)
        {
            return;
        }

        // The product ID travels through a static field, so it has to be set before BuyConsumable
        // is called.
        _2048Purchaser.kProductIDConsumable = m_data.Product_ID ;
        _2048Purchaser.Instance.BuyConsumable();
        Close();
    }
}
