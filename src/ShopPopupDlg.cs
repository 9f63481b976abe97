/*
 * Shows a shop popup image with a "stop showing" checkbox, an OK button, a link to the full shop
 * and a direct purchase button. While it exists, its dialog type is kept in the grid manager's set
 * of open dialogs: added in Awake, removed in OnDestroy. SetData must be called before OnClickBuy,
 * because buying reads the item code from the stored data.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using CompleteProject;


public class ShopPopupDlg : DlgBase
{
    public UITexture m_texture;
    public UISprite m_spCheck;

    _2048SHOP_POPUP_DATA m_data;
    bool m_bCheck = false;

    void Awake()
    {
        m_bBackKeyClose = true;

        InitDlgBase(eDLG_TYPE.SHOP_POPUP, DLG_POSITION.MIDDLE);

        // Registered here and removed in OnDestroy, so the set reflects whether this popup is
        // open.
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
    }
    
    /// <summary>
    /// Toggles the checkmark sprite and the flag that OnDestroy reads.
    /// </summary>
    public void OnClickCheckBox()
    {
        if(!m_bCheck)
        {
            m_spCheck.gameObject.SetActive(true);
            m_bCheck = true;
        }
        else
        {
            m_spCheck.gameObject.SetActive(false);
            m_bCheck = false;
        }
    }

    public void OnClickOK()
    {
        Close();
    }

    public void SetData(_2048SHOP_POPUP_DATA data)
    {
        Texture2D tex = ResourceLoad.LoadTexture2D("Images/Texture/" + data.PopupImg);
        m_texture.mainTexture = tex;
        m_data = data;
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        // A checked box is only acted on when the popup is destroyed, however it was closed, by
        // recording a stop date with the user data.
        if (m_bCheck)
        {
            CSingleton<_2048User>.Instance.SetShopPopupStopDate();
        }

        base.OnDestroy();
    }
    
    public void OnClickShop()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048SHOP_DLG);
        Close();
    }

    /// <summary>
    /// Does nothing if the item code has no shop entry or the shop manager says it cannot be
    /// bought.
    /// </summary>
    public void OnClickBuy()
    {
        _2048SHOP_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopData(m_data.ItemCode);
        if (data == null)
            return;

        if (!CSingleton<_2048ShopManager>.Instance.IsCanBuyItem(data))
            return;

        // The product ID is passed through a static field rather than a parameter, so it is
        // assigned before the purchase call.
        _2048Purchaser.kProductIDConsumable = data.Product_ID;
        _2048Purchaser.Instance.BuyConsumable();
    }
}
