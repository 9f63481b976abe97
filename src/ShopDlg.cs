/*
 * Shop dialog that, on waking, builds one ShopSubList row under m_gridObj for each SHOP_DATA from
 * ShopManager, then resets the scroll view to its start. When destroyed, it calls SetButtonDisable
 * on the bottom menu if that dialog is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopDlg : DlgBase {

    public GameObject m_gridObj;
    UIScrollView m_scrollView;

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.SHOP_DLG, DLG_POSITION.MIDDLE);
        

        List<SHOP_DATA> listData = CSingleton<ShopManager>.Instance.GetShopDataList();
        foreach (SHOP_DATA data in listData)
        {
            SetProductList(data);
        }

        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
        m_scrollView.ResetPosition();
    }

    public void SetProductList(SHOP_DATA data)
    {
        GameObject filePrefab = Resources.Load("Object/Dlg/ShopSubList") as GameObject;
        if (filePrefab == null)
        {
            return;
        }

        GameObject obj = Instantiate(filePrefab) as GameObject;
        // Resetting the scale after parenting keeps the row at prefab size under the grid.
        obj.transform.parent = m_gridObj.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);

        ShopSubList script = obj.GetComponent<ShopSubList>();
        script.SetData(data);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        BottomMenuDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.BOTTOM_MENU_DLG) as BottomMenuDlg;
        if (dlg != null)
        {
            dlg.SetButtonDisable();
        }
    }
}
