/*
 * Lists quests as one row per quest group, filtered by the tab selected in TapUI. Awake caches the
 * grid components and builds the MAIN list. Each tab switch clears the old rows, instantiates a
 * QuestSubList prefab for the entry that the saved progress points at in each group, and then
 * repositions the grid and scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestDlg : DlgBase {

    public TapUI m_tapUI;

    public GameObject m_gridObj;
    UIGrid m_uiGrid;
    UIPanel m_uiGridPanel;
    UIScrollView m_scrollView;

    List<QuestSubList> m_subList = new List<QuestSubList>();

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.QUEST_DLG, DLG_POSITION.MIDDLE);
        
        m_uiGrid = m_gridObj.GetComponent<UIGrid>();
        m_uiGridPanel = m_gridObj.GetComponent<UIPanel>();
        m_scrollView = m_gridObj.GetComponent<UIScrollView>();

        if (m_tapUI != null)
        {
            m_tapUI.collback = TapCallBack;
        }
        SetAllList(eQUEST_TYPE.MAIN);
    }

    public void ClearSubList()
    {
        for (int i = 0; i < m_subList.Count; ++i)
        {
            // Detaching first matters because Destroy only takes effect at the end of the frame;
            // without it, the grid repositioned in the same frame would still lay out the dying
            // rows.
            m_subList[i].gameObject.transform.parent = null;
            Destroy(m_subList[i].gameObject);
        }
        m_subList.Clear();
    }

    public void SetAllList(eQUEST_TYPE eQuestType)
    {
        ClearSubList();

        MultiKeyDictionary<int, int, QUEST_DATA> mpQuestData = CSingleton<GameQuestManager>.Instance.QuestDataList();
        foreach (Dictionary<int, QUEST_DATA> questGroup in mpQuestData.Values)
        {
            // This is the 1-based position of the shown entry in its group, passed on with the
            // group size as the row's quest number; e.g. the third of five entries shows as 3 of
            // 5.
            int count = 1;
            foreach (QUEST_DATA data in questGroup.Values)
            {
                // A group is skipped from its first entry of another type onward.
                if (data.eQuestType != eQuestType)
                    break;

                QuestSaveInfo info = CSingleton<GameQuestManager>.Instance.GetQuestSaveInfo(data.Index);

                if (info != null)
                {
                    // Entries before the saved sub index only advance the count. The first entry
                    // matching it, or any entry with no save info, becomes the group's single row.
                    if (info.subIndex != data.SubIndex)
                    {
                        ++count;
                        continue;
                    }
                }
                
                SetList(data, count, questGroup.Count, info);

                break;
            }
        }

        m_uiGrid.Reposition();
        m_scrollView.ResetPosition();
    }

    public void SetList(QUEST_DATA data, int count, int totalCount, QuestSaveInfo info)
    {
        GameObject filePrefab = Resources.Load("Object/Dlg/Quest/QuestSubList") as GameObject;
        if (filePrefab == null)
        {
            return;
        }
        GameObject obj = Instantiate(filePrefab) as GameObject;
        obj.transform.parent = m_gridObj.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);

        UIPanel panel = obj.GetComponent<UIPanel>();
        // The row takes the grid panel's depth so it draws on the same layer as the list.
        panel.depth = m_uiGridPanel.depth;

        QuestSubList script = obj.GetComponent<QuestSubList>();
        m_subList.Add(script);
        script.SetBaseData(data, count, totalCount, info);
        
    }
    public void SetList()
    {

    }


    public void TapCallBack(string collbackText, bool isOn)
    {
        // Toggles report both on and off, but only the newly selected tab rebuilds the list;
        // unknown texts are ignored.
        if (isOn == false)
        {
            return;
        }

        switch (collbackText)
        {
            case "MAIN":
                SetAllList(eQUEST_TYPE.MAIN);
                break;
            case "CONTINUE":
                SetAllList(eQUEST_TYPE.CONTINUE);
                break;
        }
        
    }
}
