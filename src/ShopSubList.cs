/*
 * One shop row that levels up a shop type with gems. SetData looks up the current and next
 * SHOP_COST and fills the labels, and it is called again after each purchase to refresh.
 * OnClickLevelUp pays the next level's cost and raises the level through ShopManager.
 */
using UnityEngine;

public class ShopSubList : MonoBehaviour {

    public UILabel m_lbTitle;
    public UILabel m_lbValue;
    public UILabel m_lbLevel;
    public UILabel m_lbAddState;
    public UILabel m_lbNeedCostToLevelUp;
    public UISprite m_spIcon;
    public UIButton m_btLevelUp;
    
    SHOP_DATA m_data;
    SHOP_COST m_costData;
    SHOP_COST m_nextCostData;

    public void SetData(SHOP_DATA data)
    {
        m_data = data;
        // A null data, or a missing cost entry, returns before any label is set.
        if (m_data == null)
        {
            return;
        }

        m_costData = CSingleton<ShopManager >.Instance.GetShopCostData(data.eShopType);
        if (m_costData == null)
        {
            return;
        }

        m_nextCostData = CSingleton<ShopManager>.Instance.GetShopCostData(data.eShopType, m_costData.Level + 1);
        // The lookup for Level + 1 may return an entry of another level, which counts as no next
        // level. For example, level 5 getting back level 5 means max: it shows 0 gain and 0 cost,
        // and OnClickLevelUp returns early.
        if (m_nextCostData != null && m_nextCostData.Level != m_costData.Level + 1)
        {
            m_nextCostData = null;
        }
        GameTool.SetSprite(m_spIcon.gameObject, "Atlas/PlayAtlas", data.ShopIcon, true );
        m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.ShopTitle);
        m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.ValueTextCode);
        m_lbLevel.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, (int)eCODE_TEXT_INTERFACE.COMMON_COUNT, 
            new object[] { "count", CSingleton<ShopManager>.Instance.GetShopLevel(data.eShopType) });

        if (m_nextCostData == null)
        {
            m_lbAddState.text = "0";
            m_lbNeedCostToLevelUp.text = "0";
        }
        else
        {
            // Value and NeedMoney are indexed by shop type; the gain is the next value minus the
            // current value at that index.
            m_lbAddState.text = (m_nextCostData.Value[(int)data.eShopType] - m_costData.Value[(int)data.eShopType]).ToString();
            m_lbNeedCostToLevelUp.text = m_nextCostData.NeedMoney[(int)data.eShopType].ToString();
        }
    }

    public void OnClickLevelUp()
    {
        if (m_costData == null || m_nextCostData == null || m_data == null)
        {
            return;
        }

        if (CSingleton<PlayerRepository>.Instance.GetGem() < m_nextCostData.NeedMoney[(int)m_data.eShopType])
        {
            return;
        }

        // Gems are deducted before the level is set, and the row reloads from ShopManager
        // afterwards.
        CSingleton<PlayerRepository>.Instance.AddGem(-m_nextCostData.NeedMoney[(int)m_data.eShopType]);
        CSingleton<ShopManager>.Instance.SetShopLevel(m_data.eShopType, m_nextCostData.Level, true);

        SetData(m_data);
    }
}
