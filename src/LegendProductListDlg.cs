/*
 * Lists the legendary crafting recipes for one equipment part, with a tab switching between
 * weapons and armor. On each tab change it destroys the old rows, adds one row per recipe that
 * passes the makeability and part checks, and then re-lays the grid and resets the scroll.
 * Clicking a row opens the product dialog loaded with that recipe.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegendProductListDlg : DlgBase
{
    public UIGrid m_gridObj;
    public TapUI m_tap;

    List<LegendProductSubList> m_subList = new List<LegendProductSubList>();

    UIScrollView m_scrollView = null;

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.LEGEND_PRODUCT_LIST_DLG, DLG_POSITION.MIDDLE);

        if (m_tap != null)
        {
            // The tab component reports each tab change through this callback.
            m_tap.collback = CallBack;
        }

        // The scroll view is taken from the grid's own GameObject, and SetList uses it without a
        // null check.
        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
    }

    public void Start()
    {
        m_tap.SetClick("WEAPON");
    }

    public void CallBack(string collbackText, bool isOn)
    {
        // Only the tab being switched on rebuilds the list. The tab being switched off is ignored.
        if (isOn == false)
            return;

        switch (collbackText)
        {
            case "WEAPON":
                SetList(eITEM_PART.WEAPON);
                break;
            case "ARMOR":
                SetList(eITEM_PART.ARMOR);
                break;
        }
    }

    public void SetList(eITEM_PART ePart)
    {
        ClearSubList();

        // Rows are added in the dictionary's enumeration order.
        Dictionary<int, ITEM_MAKINGLIST> iter = CSingleton<ItemMakingManager>.Instance.GetItemMakingList();
        foreach (KeyValuePair<int, ITEM_MAKINGLIST> pair in iter)
        {
            ITEM_MAKINGLIST makingData = pair.Value;
            if (CSingleton<ItemMakingManager>.Instance.IsExistCanMakeItem(makingData.ItemUnique) == false)
                continue;

            ITEM_INFO itemInfo = CSingleton<ItemManager>.Instance.GetItemInfoData(makingData.ItemUnique);
            if (itemInfo == null || itemInfo.ItemTypeInfoData == null)
                continue;

            // 파트 체크.
            if (itemInfo.ItemTypeInfoData.eItemPart != ePart)
                continue;

            AddListItem(makingData);
        }

        m_gridObj.Reposition();
        m_scrollView.ResetPosition();
    }

    public void ClearSubList()
    {
        for (int i = 0; i < m_subList.Count; ++i)
        {
            // Unity destroys objects only at the end of the frame. Detaching first keeps the dying
            // rows out of the grid that SetList repositions right after this.
            m_subList[i].gameObject.transform.parent = null;
            GameObject.Destroy(m_subList[i].gameObject);
        }

        m_subList.Clear();
    }

    private void AddListItem(ITEM_MAKINGLIST makingData)
    {
        // The row prefab is loaded for every row. If it is missing, the row is skipped silently.
        GameObject objPrefab = Resources.Load("Object/Dlg/Item/LegendProductSubList") as GameObject;
        if (objPrefab == null)
            return;

        GameObject objSlot = GameObject.Instantiate(objPrefab) as GameObject;
        objSlot.transform.parent = m_gridObj.transform;
        // Resets the scale after re-parenting, so each row keeps unit scale under the grid.
        objSlot.transform.localScale = new Vector3(1f, 1f, 1f);

        LegendProductSubList subList = objSlot.GetComponent<LegendProductSubList>();
        subList.SetData(makingData, OnClickList);
        m_subList.Add(subList);
    }

    public void OnClickList(ITEM_MAKINGLIST makingData)
    {
        if (makingData == null)
            return;

        // Loads the product dialog and fills it with the clicked recipe.
        LegendProductDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.LEGEND_PRODUCT_DLG) as LegendProductDlg;
        if(dlg != null)
            dlg.SetData(makingData);
    }
}
