/*
 * Dialog that shows an item's next reinforcement step and carries it out. SetItem closes the
 * dialog for items it cannot use, caches the item and its current and next rank data, fills the
 * cost labels and shows the current and next-rank base stats. OnClickOK checks the player's gold
 * and materials, spends them, raises the item's rank and calls SetItem again to refresh. The cost
 * that is shown and the cost that is charged both come from the current rank's data.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemReinforceDlg : DlgBase
{
    public ItemSlotScript m_itemSlot;
    public UILabel m_lbSuccessRate;
    public UILabel m_lbNeedGold;
    public UIButton m_btReinforce;

    public List<UILabel> m_lbBaseOptionText = new List<UILabel>();
    public List<UILabel> m_lbNowBaseOptionValue = new List<UILabel>();
    public List<UILabel> m_lbResultBaseOptionValue = new List<UILabel>();
    public List<UILabel> m_lbBaseLabel = new List<UILabel>();

    public List<UILabel> m_lbNeedItemNameLabel = new List<UILabel>();
    public List<UILabel> m_lbNeedItemCountLabel = new List<UILabel>();

    /// <summary>
    /// Rank data for the cached item. Its gold and material cost is what OnClickOK charges.
    /// </summary>
    private ITEM_REINFORCE m_reinforceData;
    /// <summary>
    /// Data for the rank one above the current one. When it is null there is no further rank, so
    /// the cost labels are cleared and the button is hidden.
    /// </summary>
    private ITEM_REINFORCE m_nextReinforceData;
    private Item m_item;

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.ITEM_REINFORCE_DLG, DLG_POSITION.MIDDLE);
        InitOption();
    }

    /// <summary>
    /// Hides every stat row so that rows left over from a previous item do not stay visible.
    /// </summary>
    public void InitOption()
    {
        for(int i = 0; i < m_lbBaseOptionText.Count; ++i)
        {
            m_lbBaseOptionText[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_lbNowBaseOptionValue.Count; ++i)
        {
            m_lbNowBaseOptionValue[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_lbResultBaseOptionValue.Count; ++i)
        {
            m_lbResultBaseOptionValue[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_lbBaseLabel.Count; ++i)
        {
            m_lbBaseLabel[i].gameObject.SetActive(false);
        }
    }

    public void SetItem(Item item, bool isIgnoreCanReinforce = false)
    {
        if(item == null || !item.IsValid())
        {
            Close();
            return;
        }
        // Callers pass isIgnoreCanReinforce = true to refresh the dialog after a reinforcement,
        // even if the item can no longer be reinforced.
        if (!isIgnoreCanReinforce && !item.IsCanReinforce())
        {
            Close();
            return;
        }
        m_item = item;

        m_itemSlot.SetItem(item);

        m_reinforceData = item.m_reinforceData;
        m_nextReinforceData = CSingleton<ItemManager>.Instance.GetReinforceData(m_reinforceData.reinforceRank + 1);
        if (m_nextReinforceData != null)
        {
            // SuccessRate is divided by 100. For example, a value of 5000 is shown as "Success
            // Rate 50".
            m_lbSuccessRate.text = string.Format("Success Rate {0}", m_reinforceData.SuccessRate / 100f);
            m_lbNeedGold.text = string.Format("{0} Gold", StringTool.GetCommaNum(m_reinforceData.NeedGold));
            m_lbNeedItemNameLabel[0].text = CSingleton<ItemManager>.Instance.GetItemNameByUnique(m_reinforceData.NeedItemUnique);
            m_lbNeedItemCountLabel[0].text = m_reinforceData.NeedItemCount.ToString();
            m_btReinforce.enabled = true;
            m_btReinforce.gameObject.SetActive(true);
        }
        else
        {
            m_lbSuccessRate.text = string.Empty;
            m_lbNeedGold.text = string.Empty;
            m_lbNeedItemNameLabel[0].text = string.Empty;
            m_lbNeedItemCountLabel[0].text = string.Empty;
            m_btReinforce.enabled = false;
            m_btReinforce.gameObject.SetActive(false);
        }

        // The next-rank preview comes from calling SetReinforceUp on a new Item built from item,
        // rather than on item itself.
        Item temp = new Item(item);
        temp.SetReinforceUp();

        InitOption();
        // Only non-zero stats take a row, and rows fill in order from zero. For example, with
        // damage 0 and defence 10, Defence goes in row 0.
        int optionIndex = 0;
        if (item.m_damage != 0)
        {
            SetBaseOptionLabel(optionIndex++, "Damage", item.m_damage, temp.m_damage);
        }
        if (item.m_defence != 0)
        {
            SetBaseOptionLabel(optionIndex++, "Defence", item.m_defence, temp.m_defence);
        }
        if (item.m_addHP != 0)
        {
            SetBaseOptionLabel(optionIndex++, "Add HP", item.m_addHP, temp.m_addHP);
        }
    }

    /// <summary>
    /// Fills and shows row index in each of the four label lists. Any list with too few entries is
    /// skipped for that row.
    /// </summary>
    public void SetBaseOptionLabel(int index, string text, long nowState, long resultState)
    {
        if(m_lbBaseOptionText.Count > index)
        {
            m_lbBaseOptionText[index].gameObject.SetActive(true);
            m_lbBaseOptionText[index].text = text;
        }

        if (m_lbNowBaseOptionValue.Count > index)
        {
            m_lbNowBaseOptionValue[index].gameObject.SetActive(true);
            m_lbNowBaseOptionValue[index].text = nowState.ToString();
        }

        if (m_lbResultBaseOptionValue.Count > index)
        {
            m_lbResultBaseOptionValue[index].gameObject.SetActive(true);
            m_lbResultBaseOptionValue[index].text = resultState.ToString();
        }

        if (m_lbBaseLabel.Count > index)
        {
            m_lbBaseLabel[index].gameObject.SetActive(true);
        }
    }
    
    public void OnClickOK()
    {
        // This check is repeated at click time because the cached item may have changed since
        // SetItem ran.
        if (m_item == null || !m_item.IsCanReinforce())
        {
            return;
        }

        if (CSingleton<PlayerRepository>.Instance.GetMoney() < m_reinforceData.NeedGold)
        {
            MessageManager.Notify("Need more gold");
            return;
        }

        Item invenItem = CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(m_reinforceData.NeedItemUnique);
        if (invenItem == null || invenItem.m_itemCount < m_reinforceData.NeedItemCount)
        {
            MessageManager.Notify("Need more Item");
            return;
        }

        // The materials are removed first. Gold is deducted and the rank raised only if
        // SetInvenItemCount returns true, so a failed count update charges nothing.
        if(CSingleton<InventoryManager>.Instance.SetInvenItemCount(invenItem.m_ePosType, invenItem.m_invenPosindex, invenItem.m_itemCount - m_reinforceData.NeedItemCount))
        {
            CSingleton<PlayerRepository>.Instance.AddMoney(-m_reinforceData.NeedGold);
            m_item.SetReinforceUp();
            // Re-entering SetItem moves the cached rank data to the new rank, so the next click
            // charges the new rank's cost.
            SetItem(m_item, true);
            MessageManager.Notify("Success!!!");
        }
    }
}
