/*
 * Builds a scrollable list of product groups. Awake instantiates one row prefab under the grid
 * object for each entry in the product manager's UI data, passing that entry and its product type
 * to the row, and then resets the scroll view. On destroy it asks the bottom menu dialog, if one
 * is open, to run SetButtonDisable.
 */
using UnityEngine;
using System.Collections.Generic;


public class ProductionDlg : DlgBase
{
    public GameObject m_gridObj;

    private UIScrollView m_scrollView;

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.PRODUCTION_DLG, DLG_POSITION.MIDDLE);

        // Rows follow the dictionary's enumeration order; the keys themselves are not used.
        Dictionary<int, PRODUCT_LIST_UI_DATA> listUidataDic = CSingleton<ProductManager>.Instance.GetProductListUIData();

        foreach (KeyValuePair<int, PRODUCT_LIST_UI_DATA> item in listUidataDic)
        {
            SetProductList(item.Value, item.Value.eProductType);
        }

        // The scroll view is taken from m_gridObj itself and reset after all rows exist so that
        // its position reflects the full content.
        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
        m_scrollView.ResetPosition();
    }

    /// <summary>
    /// Set SubProduct List to Grid
    /// </summary>
    public void SetProductList(PRODUCT_LIST_UI_DATA uiData ,ePRODUCT_LIST listType)
    {
        // The prefab is loaded again for each row; if it is missing, the row is skipped without
        // any message.
        GameObject obj = Resources.Load("Object/Dlg/ProductionSubList") as GameObject;

        if (obj == null)
        {
            return;
        }

        GameObject child = GameObject.Instantiate(obj) as GameObject;
        child.transform.parent = m_gridObj.transform;
        // Scale is reset to 1 because assigning transform.parent keeps the world scale rather than
        // the local one.
        child.transform.localScale = new Vector3(1, 1, 1);

        ProductionSubList pSubList = child.GetComponent<ProductionSubList>();
		pSubList.SetBaseData(uiData,listType);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        BottomMenuDlg bottomMenu = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.BOTTOM_MENU_DLG) as BottomMenuDlg;
        if (bottomMenu != null)
        {
            bottomMenu.SetButtonDisable();
        }     
    }
}
