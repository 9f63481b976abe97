/*
 * Background dialog holding the smithy scene objects, looked up by their GameObject names.
 * SetObject hides all of them and shows those whose product level is above 0. OpenObject shows a
 * single one, as ProductionSubList does after a purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmithyBackGroundDlg : DlgBase {

    public List<GameObject> m_listObejct;

    Dictionary<string, GameObject> m_dicObejct = new Dictionary<string,GameObject>();

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.SMITHYBACKGROUND_DLG, DLG_POSITION.NONE);
        m_isNotAutoClose = false;

        for (int i = 0; i < m_listObejct.Count; ++i)
        {
            // Names must be unique, because Dictionary.Add throws on a duplicate key.
            m_dicObejct.Add(m_listObejct[i].name, m_listObejct[i]);
        }
    }

	public void SetObject()
    {
        for (int i = 0; i < m_listObejct.Count; ++i)
        {
            m_listObejct[i].SetActive(false);
        }

        Dictionary<int, PRODUCT_LIST_UI_DATA> listData = CSingleton<ProductManager>.Instance.GetProductListUIData();
        if (listData == null)
        {
            return;
        }

        foreach( KeyValuePair<int, PRODUCT_LIST_UI_DATA> pairData in listData)
        {
            PRODUCT_LIST_UI_DATA data = pairData.Value;
            if (CSingleton<ProductManager>.Instance.GetProductLevel(data.eProductType) > 0)
            {
                OpenObject( data.ObjectName);
            }
        }
    }

    public void OpenObject(string name)
    {
        // Names not in the dictionary are ignored.
        if (m_dicObejct.ContainsKey(name) == false )
        {
            return;
        }

        m_dicObejct[name].SetActive(true);
    }
}
