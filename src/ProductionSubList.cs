/*
 * Shows one upgradeable production row and buys its next level with gold. SetBaseData must run
 * first: it stores the list type and UI data, picks the next level's PRODUCT_BASE (falling back to
 * the current one at max level) and calls SetInfo to fill the labels. SetInfo reads current values
 * from ProductManager and shows the gain to the next level for each product type. OnClickButton
 * charges gold only after ProductManager advances the level. It then calls SetBaseData again so
 * the row refreshes, and reveals the matching object in SmithyBackGroundDlg.
 */
using UnityEngine;

public class ProductionSubList : MonoBehaviour {

    public UILabel m_lbTitle;
    public UILabel m_lbValue;
    public UILabel m_lbLevel;
    public UILabel m_lbAddState;
    public UILabel m_lbNeedGoldToLevelUp;
    public UISprite m_spIcon;
    public UIButton m_btLevelUp;

    /// <summary>
    /// This is the entry the level-up button buys, and its GetNeedGold is both the displayed and
    /// the charged price. At max level it equals the current entry, so the PRODUCT_BASE differences
    /// in SetInfo come out as +0.
    /// </summary>
    PRODUCT_BASE m_nextBaseData = null;
    PRODUCT_LIST_UI_DATA m_uiData = null;

    /// <summary>
    /// MAX is the value until SetBaseData runs; SetInfo and OnClickButton rely on the fields having
    /// been set first.
    /// </summary>
    ePRODUCT_LIST m_listType = ePRODUCT_LIST.MAX;


    public void SetBaseData(PRODUCT_LIST_UI_DATA uiData, ePRODUCT_LIST listType)
    {
        m_nextBaseData = CSingleton<ProductManager>.Instance.GetNextProductBaseData(listType);
        if (m_nextBaseData == null)
        {
            m_nextBaseData = CSingleton<ProductManager>.Instance.GetCurProductBaseData(listType);
            // Only the UIButton component is switched off here; the level label and the gain still
            // render, taken from the current entry.
            m_btLevelUp.enabled = false;
        }
        m_uiData = uiData;
        m_listType = listType;
        

        SetInfo();
    }

    /// <summary>
    /// Fills the row's labels from m_uiData, m_nextBaseData and ProductManager's current state;
    /// SetBaseData calls it, and it can be called again to refresh after that state changes.
    /// </summary>
    public void SetInfo()
    {
        GameTool.SetSprite(m_spIcon.gameObject, "Atlas/PlayAtlas", m_uiData.ProductIcon, true );
        m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductTitleTextKey);

        m_lbNeedGoldToLevelUp.text = m_nextBaseData.GetNeedGold( m_listType).ToString();

        m_lbLevel.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, (int)eCODE_TEXT_INTERFACE.COMMON_COUNT,
            new string[] { "count", CSingleton<ProductManager>.Instance.GetProductLevel(m_listType).ToString() });

        // This is null when the product has no level yet; the critical and smithy cases below
        // branch on that to show only the base value.
        PRODUCT_BASE curProductBase = CSingleton<ProductManager>.Instance.GetCurProductBaseData(m_listType);

        switch (m_listType)
        {
            case ePRODUCT_LIST.PRODUCT:
                // HP comes from item data rather than PRODUCT_BASE, and the shown gain is next HP
                // minus current HP, e.g. 120 and 150 give +30.
                PRODUCT_ITEM curItemData = CSingleton<ProductManager>.Instance.GetCurProductItemData();
                PRODUCT_ITEM nextItemData = CSingleton<ProductManager>.Instance.GetNextProductItemData();

                m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                    new string[] { "count", curItemData.HP.ToString() } );
                m_lbAddState.text = string.Format("+{0}", nextItemData.HP - curItemData.HP);
                break;
            case ePRODUCT_LIST.ATTACK_POWER:
                m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                     new string[] { "count", CSingleton<ProductManager>.Instance.GetTapAttackPower().ToString() });
                m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_ATTACK - curProductBase.ADD_ATTACK);
                    break;
            case ePRODUCT_LIST.ADD_CRITICAL_RATE:
                // Stored rates are divided by 100 for display: a base of 500 plus an added 250
                // shows 7.5. The gain is the next entry's added rate minus the current one, also
                // divided by 100.
                if (curProductBase == null)
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                     new object[] { "count", CSingleton<ProductManager>.Instance.BASE_CRITICAL_RATE/100f });
                    m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_CRITICAL_RATE / 100f);
                }
                else
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                     new object[] { "count", (CSingleton<ProductManager>.Instance.BASE_CRITICAL_RATE + curProductBase.ADD_CRITICAL_RATE)/100f });
                    m_lbAddState.text = string.Format("+{0}", (m_nextBaseData.ADD_CRITICAL_RATE - curProductBase.ADD_CRITICAL_RATE)/100f );
                }
                    break;
            case ePRODUCT_LIST.ADD_CRITICAL_DAMAGE:
                // This follows the same rule as the critical rate: with no current level, only the
                // base damage shows and the gain is the next entry's full added damage divided by
                // 100.
                if (curProductBase == null)
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                    new object[] { "count", CSingleton<ProductManager>.Instance.BASE_CRITICAL_DAMAGE/100f });
                    m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_CRITICAL_DAMAGE / 100f);
                }
                else
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                    new object[] { "count", (CSingleton<ProductManager>.Instance.BASE_CRITICAL_DAMAGE + curProductBase.ADD_CRITICAL_DAMAGE)/100f });
                    m_lbAddState.text = string.Format("+{0}", (m_nextBaseData.ADD_CRITICAL_DAMAGE - curProductBase.ADD_CRITICAL_DAMAGE)/100f);
                }
                    break;
            case ePRODUCT_LIST.CLICK_GOLD:
                m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                     new string[] { "count", curProductBase.ADD_CLICK_GOLD.ToString() });
                m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_CLICK_GOLD - curProductBase.ADD_CLICK_GOLD);
                break;
            // Only the text for its key is shown; m_lbAddState is left as it was.
            case ePRODUCT_LIST.ADD_ITEMGRADE:
                m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey);
                    break;
            // The value is the INN level itself and each level adds one, so the gain is a fixed
            // +1.
            case ePRODUCT_LIST.INN :
                m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                    new object[] { "count", CSingleton<ProductManager>.Instance.GetProductLevel(ePRODUCT_LIST.INN) });
                m_lbAddState.text = string.Format("+1");
                break;

            case ePRODUCT_LIST.SMALL_SMITH:
                // With no current level the smithy count reads 0 and the gain is the next entry's
                // full amount, e.g. a next ADD_SMALL_SMITH of 2 shows 0 and +2. Otherwise the gain
                // is the difference between the two levels.
                if (curProductBase == null)
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey, new string[] { "count", "0" });
                    m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_SMALL_SMITH);
                }
                else
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey, 
                        new string[] { "count", curProductBase.ADD_SMALL_SMITH.ToString() });
                    m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_SMALL_SMITH - curProductBase.ADD_SMALL_SMITH);
                }
                break;
            // This case and LARGE_SMITH below follow the SMALL_SMITH pattern with their own
            // fields.
            case ePRODUCT_LIST.MEDIUM_SMITH:
                if (curProductBase == null)
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey, new string[] { "count", "0" });
                    m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_MEDIUM_SMITH);
                }
                else
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                        new string[] { "count", curProductBase.ADD_MEDIUM_SMITH.ToString() });
                    m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_MEDIUM_SMITH - curProductBase.ADD_MEDIUM_SMITH);
                }
                    break;
            case ePRODUCT_LIST.LARGE_SMITH:
                if (curProductBase == null)
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey, new string[] { "count", "0" });
                    m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_LARGE_SMITH);
                }
                else
                {
                    m_lbValue.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, m_uiData.ProductValueTextKey,
                        new string[] { "count", curProductBase.ADD_LARGE_SMITH.ToString() });
                    m_lbAddState.text = string.Format("+{0}", m_nextBaseData.ADD_LARGE_SMITH - curProductBase.ADD_LARGE_SMITH);
                }
                    break;
        }
    }

    public void OnClickButton()
    {
        // The price of the level being bought is read before the level advances, so it matches the
        // label the player saw.
        long needGold = m_nextBaseData.GetNeedGold(m_listType);

        if (CSingleton<PlayerRepository>.Instance.GetMoney() < needGold)
        {
            return;
        }

        // The level moves first and gold is taken only when that succeeds, so a refused advance
        // costs nothing.
        if (!CSingleton<ProductManager>.Instance.SetNextProductBaseData(m_listType))
        {   // max level및 error 
            return;
        }

        CSingleton<PlayerRepository>.Instance.AddMoney(-needGold);

        // Re-reads the next entry (the current one stands in at max level) and refreshes the row.
        SetBaseData(m_uiData, m_listType);

        // Reveals the scene object named by the row's UI data in the smithy background, so a
        // purchased building appears. Nothing happens if that dialog is not found.
        if (m_uiData != null)
        {
            SmithyBackGroundDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.SMITHYBACKGROUND_DLG) as SmithyBackGroundDlg;
            if (dlg != null)
            {
                dlg.OpenObject(m_uiData.ObjectName);
            }
        }
    }
}
