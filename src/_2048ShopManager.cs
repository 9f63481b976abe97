/*
 * Holds shop table data and applies purchases. Items, detail rows, icon data, level-up packages
 * and popup offers are stored as they are loaded. SetBuyShop grants every positive reward in an
 * item's detail row and marks the item bought in the shop-buy bit save. It then ends matching
 * events, saves PlayerPrefs, refreshes shop dialogs and reports analytics. Purchase limits and
 * popup selection both read that bit save, so a bought item is skipped by popups and blocked when
 * it has a buy limit.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class _2048ShopManager : CSingleton<_2048ShopManager>
{
    Dictionary<string, _2048SHOP_DATA> m_listShopData = new Dictionary<string, _2048SHOP_DATA>();
    Dictionary<string, _2048SHOP_DETAIL_DATA> m_listShopDetailData = new Dictionary<string, _2048SHOP_DETAIL_DATA>();
    Dictionary<eSHOP_ICON, _2048SHOP_ICON_DATA> m_listShopIconData = new Dictionary<eSHOP_ICON, _2048SHOP_ICON_DATA>();
    List<_2048SHOP_LEVELUP_PACKAGE_DATA> m_listLevelUpPack = new List<_2048SHOP_LEVELUP_PACKAGE_DATA>();
    List<_2048SHOP_POPUP_DATA> m_listShopPopupData = new List<_2048SHOP_POPUP_DATA>();

    public int VIDEO_APPEARANCE_INTERVAL = 30; // 초
    public int VIDEO_REWARD = 50; // 광고보고 보상

    public int SHOP_POPUP_LEVEL = 5; // 최초에 깨는 맵 레벨

    _2048ShopManager()
    {

    }

    public bool Initialize()
    {
        Table_2048SHOP_DATA temp = new Table_2048SHOP_DATA();
        Table_2048SHOP_LEVELUP_PACKAGE_DATA temp2 = new Table_2048SHOP_LEVELUP_PACKAGE_DATA();
        Table_2048SHOP_ICON_DATA temp3 = new Table_2048SHOP_ICON_DATA();
        Table_2048SHOP_POPUP_DATA temp4 = new Table_2048SHOP_POPUP_DATA();
        return true;
    }

    public void AddShopData(_2048SHOP_DATA data)
    {
        // Dictionary.Add throws on a repeated ItemCode.
        m_listShopData.Add(data.ItemCode, data);
    }

    public void AddShopDetailData(_2048SHOP_DETAIL_DATA data)
    {
        m_listShopDetailData.Add(data.ItemCode, data);
    }

    public _2048SHOP_DETAIL_DATA GetShopDetailData(string itemCode)
    {
        // When no detail rows are held yet, the detail table loader is constructed before the
        // lookup below.
        if (m_listShopDetailData.Count <= 0)
        {
            Table_2048SHOP_DETAIL_DATA temp = new Table_2048SHOP_DETAIL_DATA();
        }

        if (m_listShopDetailData.ContainsKey(itemCode) == false)
        {
            return null;
        }

        return m_listShopDetailData[itemCode];
    }

    public _2048SHOP_DATA GetShopData(string itemCode)
    {
        // The indexer throws for an unknown code, unlike GetShopDetailData, which returns null.
        return m_listShopData[itemCode];
    }

    public _2048SHOP_DATA GetShopData_ByProductID(string product_ID)
    {
        // Linear search over all items; the first item with a matching Product_ID is returned.
        foreach(var item in m_listShopData.Values)
        {
            if(item.Product_ID == product_ID)
            {
                return item;
            }
        }

        return null;
    }

    public Dictionary<string, _2048SHOP_DATA> GetShopList()
    {
        return m_listShopData;
    }

    public void AddShopLevelUpPackage(_2048SHOP_LEVELUP_PACKAGE_DATA data)
    {
        m_listLevelUpPack.Add(data);
    }
    
    public List<_2048SHOP_LEVELUP_PACKAGE_DATA> GetShopLevelPackageList()
    {
        return m_listLevelUpPack;
    }

    public void AddShopIconData(_2048SHOP_ICON_DATA data)
    {
        m_listShopIconData.Add(data.eType, data);
    }

    public _2048SHOP_ICON_DATA GetShopIconData(eSHOP_ICON eType)
    {
        if (m_listShopIconData.ContainsKey(eType) == false)
        {
            return null;
        }

        return m_listShopIconData[eType];
    }

    public void AddShopPopupData(_2048SHOP_POPUP_DATA data)
    {
        m_listShopPopupData.Add(data);
    }

    public _2048SHOP_POPUP_DATA GetShopPopupData()
    {
        // Returns the first popup offer, in table order, whose item has not been bought yet.
        for(int i = 0; i < m_listShopPopupData.Count; ++i)
        {
            _2048SHOP_DATA data = GetShopData(m_listShopPopupData[i].ItemCode);
            if(data == null || _2048EventManager.m_shopBuySave.IsSave(data.BitIndex) == true) // 한 번 샀으면 띄워주지 않는다...
            {
                continue;
            }

            return m_listShopPopupData[i];
        }

        return null;
    }

    public bool IsCanBuyItem(_2048SHOP_DATA data)
    {
        if(data == null)
        {
            return false;
        }

        // Only items with a positive GET_LIMIT are blocked after a purchase. A zero or negative
        // limit lets the item be bought again.
        if(data.DetailData.GET_LIMIT > 0 && _2048EventManager.m_shopBuySave.IsSave(data.BitIndex) == true)
        {
            return false;
        }

        return true;
    }

    public void SetBuyShop(_2048SHOP_DATA data)
    {
        if (data == null)
        {
            return;
        }

        // Each reward is granted only when its amount is positive, so zero columns leave balances
        // untouched.
        if (data.DetailData.Gem > 0)
        {
            CSingleton<_2048User>.Instance.m_gem.Add(data.DetailData.Gem);
        }

        if (data.DetailData.BonusGem > 0)
        {
            CSingleton<_2048User>.Instance.m_gem.Add(data.DetailData.BonusGem);
        }

        if (data.DetailData.Gold > 0)
        {
            CSingleton<_2048User>.Instance.m_money.Add(data.DetailData.Gold);
        }
        
        if (data.DetailData.BOMB_ITEM > 0)
        {
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.BOMB_ITEM, data.DetailData.BOMB_ITEM);
        }

        if (data.DetailData.AUTO_ITEM > 0)
        {
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, data.DetailData.AUTO_ITEM);
        }

        if (data.DetailData.UPGRADE_BUILDING_ITEM > 0)
        {
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, data.DetailData.UPGRADE_BUILDING_ITEM);
        }

        if (data.DetailData.HEART_ITEM > 0)
        {
            CSingleton<_2048User>.Instance.m_heart.Add(data.DetailData.HEART_ITEM);
        }

        if (data.DetailData.GOLD_EXPBUF_ITEM > 0)
        {
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, data.DetailData.GOLD_EXPBUF_ITEM);
        }
        
        // The bought bit is set for every purchase, whatever its limit. IsCanBuyItem and
        // GetShopPopupData both read it.
        _2048EventManager.m_shopBuySave.Save(data.BitIndex);
        if(data.DetailData.ItemCode == "LEVELUP PACK") // Gem Set 후에 처리해야 저장값이 달라짐...
        {
            CSingleton<_2048EventManager>.Instance.SetEndEvent(eEVENT_TYPE.LEVELUP_PACKAGE);
        }
        else if(data.DetailData.ItemCode == "ADS REMOVE")
        {
            CSingleton<_2048EventManager>.Instance.SetEndEvent(eEVENT_TYPE.ADS_REMOVE);
        }
        else if(data.DetailData.ItemCode == "REWARD ADS PASS")
        {
            CSingleton<_2048EventManager>.Instance.SetEndEvent(eEVENT_TYPE.REWARD_ADS_PASS);
            // A reward-ads pass also sets the ads manager's pass flag and turns AdMob off.
            CSingleton<AdsManager>.Instance.m_bIsPass_byFinish = true;
            AdMobManager.Instance.SetNotUseAdmob(true);
        }

        // Writes the new balances and flags to PlayerPrefs storage at once.
        PlayerPrefs.Save();

        _2048CashItemResultDlg sub = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048CASHITEM_RESULT_DLG) as _2048CashItemResultDlg;        
        if (sub != null)
        {
            sub.SetData(data);
        }

        _2048ShopDlg shopDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048SHOP_DLG) as _2048ShopDlg;
        if(shopDlg != null)
        {
            shopDlg.SetList();
        }

        PlayBaseDlg playDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if(playDlg != null)
        {
            playDlg.SetLevelUpPackButton();
        }

        // The event name is built from the payment type, e.g. CASH_BUY.
        string strAnalytics = data.DetailData.ePaymentType + "_BUY";
        Dictionary<string, object> analyticsParameters = new Dictionary<string, object>();
        analyticsParameters.Add("ItemCode", data.ItemCode);
        // These balances are read after the rewards above were added, so they show post-purchase
        // values.
        analyticsParameters.Add("Money", CSingleton<_2048User>.Instance.m_money.Get());
        analyticsParameters.Add("Gem", CSingleton<_2048User>.Instance.m_gem.Get());
        Analytics.CustomEvent(strAnalytics, analyticsParameters);

        // Igawork
        if (data.DetailData.ePaymentType == eSHOP_PAYMENT_TYPE.CASH)
        {
            // Only CASH payments are reported here, with the item's USD price and the country
            // string "USA".
            CSingleton<IgaworkManager>.Instance.Purchase(data.Product_ID, data.DetailData.USDPrice, "USA");
        }
        
        // The same post open event is requested after every purchase, whatever the payment type.
        CSingleton<PostManager_ClientOnly>.Instance.SetPostOpenEvent("FIRST_PAYMENT_BUNUS");
    }
}
