/*
 * Shows one legendary crafting recipe: the result item in one slot and each required material in
 * the next free material slot, along with owned and needed counts. SetData fills the slots from a
 * recipe and remembers it. OnClickOK looks the recipe up again, re-checks that it can be made,
 * subtracts each material count from the inventory and hands the created legend-grade item to the
 * product manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegendProductDlg : DlgBase
{
    public ItemSlotScript m_itemSlot;

    public List<ItemSlotScript> m_listMaterialSlot = new List<ItemSlotScript>();

    private ITEM_MAKINGLIST m_makingData = null;

    /// <summary>
    /// Index of the next free material slot. ClearMaterial resets it to 0, and AddMaterial advances
    /// it.
    /// </summary>
    private int m_lastMaterialIndex = 0;

    private void Awake()
    {
        InitDlgBase(eDLG_TYPE.LEGEND_PRODUCT_DLG, DLG_POSITION.MIDDLE);
    }

    public void ClearMaterial()
    {
        m_lastMaterialIndex = 0;

        for (int i = 0; i < m_listMaterialSlot.Count; ++i)
        {
            // The cast picks the SetItem(Item) overload, which blanks the slot and drops its item.
            m_listMaterialSlot[i].SetItem((Item)null);
        }       
    }

    public void SetData(ITEM_MAKINGLIST makingData)
    {
        ClearMaterial();

        m_makingData = makingData;

        Item resultItem = CSingleton<ItemManager>.Instance.GetCreateItem(makingData.ItemUnique, 1, false, false);
        m_itemSlot.SetItem(resultItem);

        // NeedItemUnique and NeedItemCount are read as parallel arrays of the same length.
        for (int i = 0; i < m_makingData.NeedItemUnique.Length; ++i)
        {
            AddMaterial(m_makingData.NeedItemUnique[i], m_makingData.NeedItemCount[i]);
        }
    }

    private void AddMaterial(int itemUnique, int count)
    {
        // Empty recipe entries with a non-positive id or count are skipped and take no slot.
        if (itemUnique <= 0 || count <= 0)
            return;

        // Materials beyond the number of slots are not shown.
        if (m_listMaterialSlot.Count <= m_lastMaterialIndex)
            return;

        Item neadItem = CSingleton<ItemManager>.Instance.GetCreateItem(itemUnique, count, false, false);
        m_listMaterialSlot[m_lastMaterialIndex].SetItem(neadItem);
        // Must follow SetItem, because SetNeedItemCount reads the item that SetItem stored.
        m_listMaterialSlot[m_lastMaterialIndex].SetNeedItemCount(count);

        m_lastMaterialIndex++;     
    }

    public void OnClickOK()
    {
        ITEM_MAKINGLIST itemMakingInfo = CSingleton<ItemMakingManager>.Instance.GetItemMakingData_ByItemUnique(m_makingData.ItemUnique);
        if (itemMakingInfo == null)
            return;

        // Built before the checks, with the legend grade and a different flag than the preview
        // item created in SetData.
        Item retItem = CSingleton<ItemManager>.Instance.GetCreateItem(itemMakingInfo.ItemUnique, 1, eITEM_GRADE.LEGEND, true);
        if (retItem == null)
            return;

        // 조건에 문제가 있는지 한번 더 체크한다.
        if (CSingleton<ItemMakingManager>.Instance.IsCanMake(m_makingData.ItemUnique) == false)
        {
            MessageManager.Notify(eTEXT_COLLOR.RED, eTEXT.NOTIFY, 5);
            return;
        }

        // 제작에 들어가는 재료들 삭제.
        for (int i = 0; i < itemMakingInfo.NeedItemUnique.Length; ++i)
        {
            // Entries are checked and subtracted one at a time. Each stack is set to its current
            // count minus the needed count, so owning 7 with 3 needed leaves 4.
            if (itemMakingInfo.NeedItemUnique[i] <= 0 || itemMakingInfo.NeedItemCount[i] <= 0)
                continue;

            Item invenItem = CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(itemMakingInfo.NeedItemUnique[i]);
            if (invenItem == null || invenItem.m_itemCount < itemMakingInfo.NeedItemCount[i])
                return;

            CSingleton<InventoryManager>.Instance.SetInvenItemCount(invenItem.m_ePosType, invenItem.m_invenPosindex, invenItem.m_itemCount - itemMakingInfo.NeedItemCount[i]);
        }

        // 제작 아이템을 설정한다.
        CSingleton<ProductManager>.Instance.SetCurProductItem(retItem, true);
    }
}
