/*
 * Collects inventory items into a pending list shown across a grid of slots, then either breaks
 * them into materials or sells them for money, depending on the mode. Awake builds the slots once.
 * The AddItem overloads and the grade toggles fill m_ItemList, while OnClickItemSlot and
 * RemoveItem take items out. SetSlotList pushes the list onto the slots; the grade-based paths
 * call it themselves, but callers of AddItem(Item) must call it afterwards. The first item added
 * also opens an item-info sub dialog, which OnDestroy closes. OnClickBreak and OnClickSell consume
 * the whole list, clear it and refresh the inventory dialog if it is open.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using DEFINE;
using DATABASE;

public class ItemBreakDlg : DlgBase
{
#region UI
    public GameObject m_gridObj;
    public GameObject m_sellHeadLine;
    public GameObject m_breakHeadLine;
    public UIButton m_btBreak;
    public UIButton m_btSell;
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
#endregion UI

    /// <summary>
    /// Slot scripts keyed 0..49; each key is also the index into m_ItemList that SetSlotList shows
    /// in that slot.
    /// </summary>
    private Dictionary<int, ItemSlotScript> m_ItemSlotList = new Dictionary<int, ItemSlotScript>();
    /// <summary>
    /// Pending items in slot order. The grade-based AddItem caps its count at the slot count, but
    /// AddItem(Item) does not, and items past the last slot have no slot to appear in.
    /// </summary>
    List<Item> m_ItemList = new List<Item>();

    ItemInfoDlg m_itemInfo = null;

    // 노멀 ~ 전설 체크
    bool[] m_isOnClickedGrade = new bool[(int)eITEM_GRADE.MAX];
    /// <summary>
    /// Starts true, so Awake shows break mode until SetMode is called with false.
    /// </summary>
    bool m_bIsBreak = true;

#region method
	private void Awake()
    {
	    InitDlgBase(eDLG_TYPE.ITEMBEAK_DLG,DLG_POSITION.MIDDLE);

        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
        m_grid = m_gridObj.GetComponent<UIGrid>();

        // 아이템 슬롯 넣어주는 곳
        int depth = 0;
        // The scroll panel's depth is handed to each slot; with no panel, or a depth of 0, slots
        // keep their own depth.
        UIPanel scrollPanel = m_gridObj.GetComponent<UIPanel>();
        if (scrollPanel != null)
            depth = scrollPanel.depth;

        // Maximum Page is 5
        for (int i = 0; i < (5 * 10); i++)
        {
            // Creates all 50 slots (5 pages of 10) up front, whatever the item count.
            GameObject qp_prefab = Resources.Load("Object/Dlg/Item/ItemSlot") as GameObject;
            GameObject qp_obj = MonoBehaviour.Instantiate(qp_prefab) as GameObject;
            qp_obj.transform.parent = m_gridObj.transform;
            qp_obj.transform.localScale = new Vector3(1f, 1f, 1f);

            ItemSlotScript qp_script = qp_obj.GetComponent<ItemSlotScript>();
            qp_script.SetDelegate(OnClickItemSlot);
            if (depth > 0)
                qp_script.SetDepth(depth);
            m_ItemSlotList.Add(i, qp_script);
        }

        SetMode(m_bIsBreak);
        // Repositioning runs after every slot is parented so the grid lays them all out; the
        // scroll view is reset afterwards to match the new layout.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }

    public bool IsExistItem(long ItemID)
    {
        for (int i = 0; i < m_ItemList.Count; i++)
            if (m_ItemList[i].m_itemID == ItemID)   return true;

        return false;
    }

    public void RemoveItem(eITEM_GRADE grade)
    {
        // The index only advances when nothing is removed, because RemoveAt shifts later items
        // down. For example, with [N, N, R] and grade N, i stays 0 for both removals, then R is
        // kept.
        for (int i = 0; i < m_ItemList.Count;)
        {
            if (m_ItemList[i].m_eItemGrade == grade)
                m_ItemList.RemoveAt(i);
            else
                ++i;
        }

        SetSlotList();
    }

    public void SetMode(bool bIsBreak)
    {
        this.m_bIsBreak = bIsBreak;

        if (m_bIsBreak)
        {
            // head line 보이게 하기
            m_sellHeadLine.gameObject.SetActive(false);
            m_breakHeadLine.gameObject.SetActive(true);

            // button set
            m_btBreak.gameObject.SetActive(true);
            m_btSell.gameObject.SetActive(false);
        }
        else
        {
            // head line 보이게 하기
            m_sellHeadLine.gameObject.SetActive(true);
            m_breakHeadLine.gameObject.SetActive(false);

            // button set
            m_btBreak.gameObject.SetActive(false);
            m_btSell.gameObject.SetActive(true);
        }
    }

    public void AddItem(Item item)
    {
        if (item == null || item.IsValid() == false)
            return;

        // Checked before the Add, so the info dialog opens only when the list goes from empty to
        // one item and shows that first item. Duplicates are not rejected here.
        bool isFirst = m_ItemList.Count == 0 ? true : false;

        m_ItemList.Add(item);

        if (isFirst)
        {
            m_itemInfo = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.ITEMINFO_DLG) as ItemInfoDlg;
            m_itemInfo.isSubDlg = true;
            m_itemInfo.SetItem(item);
        }
    }

    public void SetSlotList()
    {
        // Walks every slot: slots past the list's end are cleared, and a slot already showing the
        // same item ID is left alone. An invalid list entry leaves the slot's previous content in
        // place.
        for (int i = 0; i < m_ItemSlotList.Count; i++)
        {
            if (m_ItemList.Count <= i)
            {
                m_ItemSlotList[i].SetItem(null);
                continue;
            }

            if (m_ItemList[i].IsValid() == false)
                continue;

            if (m_ItemSlotList[i].m_item != null && m_ItemSlotList[i].m_item.m_itemID == m_ItemList[i].m_itemID)
                continue;

            m_ItemSlotList[i].SetItem(m_ItemList[i]);
        }
    }

    public void AddItem(eITEM_GRADE grade)
    {
        // Armor is scanned before weapons, so armor gets slots first when the cap is reached.
        AddItem(CSingleton<InventoryManager>.Instance.GetSubInven(eINVEN_TYPE.ARMOR), grade);
        AddItem(CSingleton<InventoryManager>.Instance.GetSubInven(eINVEN_TYPE.WEAPON), grade);
        
        SetSlotList();
    }

    public void AddItem(Dictionary<int, Item>  subInven, eITEM_GRADE grade)
    {
        // With 48 items already listed and 5 matching in this inventory, only 2 are added before
        // the check below returns.
        if (m_ItemList.Count >= m_ItemSlotList.Count) return;

        foreach (KeyValuePair<int, Item> item in subInven)
        {
            if (item.Value.IsValid() == false)  continue;

            if (item.Value.m_eItemGrade != grade ||
                IsExistItem(item.Value.m_itemID))
                continue;

            m_ItemList.Add(item.Value);

            if (m_ItemList.Count >= m_ItemSlotList.Count)
                return;
        }
    }
#endregion method

#region event handler
    public override void OnDestroy()
    {
        base.OnDestroy();
        
        // Closes the info sub dialog opened by AddItem(Item).
        CSingleton<DlgManager>.Instance.Close(eDLG_TYPE.ITEMINFO_DLG);
    }

    public void OnClickItemSlot(Item item)
    {
        if (item == null || item.IsValid() == false)
            return;

        // 리스트에서 아이템 삭제하기
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            // Only the first entry with this ID is removed; SetSlotList then shifts the later
            // items up one slot each.
            if (m_ItemList[i].m_itemID == item.m_itemID)
            {
                m_ItemList.RemoveAt(i);
                break;
            }
        }

        SetSlotList();
    }

    /// <summary>
    /// 해당 등급체크
    /// 체크가 풀렸다면 클릭을 안한 상태 그러므로 지워주고
    /// 체크가 되어 있는것은 클릭을 한 상태라고 했으니 더해주자!
    /// </summary>
    /// <param name="grade"></param>
    private void OnClickedGrade(eITEM_GRADE grade)
    {
        // A first click adds all matching items from the inventories, and the next click removes
        // every listed item of that grade, including ones added one at a time.
        if (m_isOnClickedGrade[(int)grade] == false)
        {
            m_isOnClickedGrade[(int)grade] = true;
            AddItem(grade);
        }
        else
        {
            m_isOnClickedGrade[(int)grade] = false;
            RemoveItem(grade);
        }
    }

    public void OnClickAll()
    {
        // Each grade flips independently, so grades that were already checked become unchecked and
        // their items are removed; it does not force all grades on.
        for (int i = (int)eITEM_GRADE.NORMAL; i < (int)eITEM_GRADE.MAX;++i )
            OnClickedGrade((eITEM_GRADE)i);
    }

    public void OnClickNormal()
    {
        OnClickedGrade(eITEM_GRADE.NORMAL);
    }

    public void OnClickMagic()
    {
        OnClickedGrade(eITEM_GRADE.MAGIC);
    }

    public void OnClickRare()
    {
        OnClickedGrade(eITEM_GRADE.RARE);
    }

    public void OnClickEpic()
    {
        OnClickedGrade(eITEM_GRADE.EPIC);
    }

    public void OnClickLegend()
    {
        OnClickedGrade(eITEM_GRADE.LEGEND);
    }

    public void OnClickBreak()
    {
        // 아이템 들어온게 없으면 파괴 할 필요도 없음
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            if (m_ItemList[i].IsValid() == false)
                continue;

            // The break reward is looked up by item level and grade. When no data is found the
            // item is skipped and stays in the inventory.
            ITEM_BREAKE itemBreak = CSingleton<ItemManager>.Instance.GetItemBreakData(m_ItemList[i].GetItemLevel(), m_ItemList[i].m_eItemGrade);

            if (itemBreak == null)  continue;

            // Integer Random.Range excludes its maximum, and both bounds scale with the stack
            // size: MinCount 2, MaxCount 5 and a stack of 3 give 6 to 14. The item is removed only
            // if the reward was added, and quest counter 1004 rises by one per item, not per stack
            // unit.
            if (CSingleton<InventoryManager>.Instance.AddInven(itemBreak.BreakGetItemUnique, 
                                                                UnityEngine.Random.Range(itemBreak.MinCount * m_ItemList[i].m_itemCount, itemBreak.MaxCount * m_ItemList[i].m_itemCount)))
            {
                // 아이템 삭제
                CSingleton<InventoryManager>.Instance.RemoveInven(m_ItemList[i]);
                CSingleton<GameQuestManager>.Instance.AddQuestSaveInfoCount(1004, 1);
            }
        }

        // 리스트 삭제
        m_ItemList.Clear();

        // UI 업데이트
        SetSlotList();

        // 인벤토리 다시 셋팅
        InventoryDlg inventoryDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.INVENTORY_DLG) as InventoryDlg;

        // The list was cleared for every item, including skipped or failed ones that remain in the
        // inventory.
        if (inventoryDlg != null)
            inventoryDlg.SetInventory();
    }

    public void OnClickSell()
    {
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            // Money, the notification and quest counter 1002 follow only a successful removal. The
            // inventory dialog's info is refreshed per item so the gold display updates as it
            // goes.
            if (CSingleton<InventoryManager>.Instance.RemoveItem(m_ItemList[i].m_ePosType, m_ItemList[i].m_invenPosindex,false) == true)
            {
                CSingleton<PlayerRepository>.Instance.AddMoney(m_ItemList[i].GetItemSelMoney());
                MessageManager.Notify(CSingleton<TextManager>.Instance.GetText(eTEXT.NOTIFY, 1, "count", m_ItemList[i].GetItemSelMoney()));

                // 골드 실시간 갱신
                InventoryDlg inventoryDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.INVENTORY_DLG) as InventoryDlg;

                if (inventoryDlg != null)
                    inventoryDlg.SetInfo();

                CSingleton<GameQuestManager>.Instance.AddQuestSaveInfoCount(1002, 1);
            }
        }

        // Saved once, after all removals.
        CSingleton<InventoryManager>.Instance.Save();

        // 리스트 삭제하기
        m_ItemList.Clear();

        // UI set
        SetSlotList();

        // 인벤토리 다시 셋팅
        InventoryDlg inventoryDlg1 = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.INVENTORY_DLG) as InventoryDlg;

        if (inventoryDlg1 != null)
            inventoryDlg1.SetInventory();
    }
#endregion event handler
}
