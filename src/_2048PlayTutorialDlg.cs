/*
 * Step-by-step tutorial overlay with pages numbered from 1. SetPage shows one page from
 * m_listObjPage and restarts a delay timer. On pages 2, 4, 5 and 6, Update shows the click prompt
 * once the timer ends, and OnClick then moves to the next page, or on page 6 ends the tutorial.
 * Pages 1 and 3 move on through OnEventMoveEnd instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048PlayTutorialDlg : DlgBase
{
    public UILabel m_clickText;
    public List<GameObject> m_listObjPage = new List<GameObject>();

    float m_pageShowDelayTime;
    int m_curPage;
    FrameTimer m_timer = new FrameTimer();

    //----COMMON FUNCTION----
    public void Awake()
    {
        m_isAlphaBlackBG = false;
        InitDlgBase(eDLG_TYPE._2048PLAY_TUTORIAL_DLG, DLG_POSITION.MIDDLE);
    }

    //----THIS class Public Function----
    public void SetPage(int page)
    {
        // Converts the 1-based page to a list index, so SetPage(1) shows m_listObjPage[0]; a page
        // out of range changes nothing.
        page--;
        if (page < 0 || page >= m_listObjPage.Count)
            return;

        m_curPage = page + 1;
        // Restarts the timer that holds back both the click prompt and OnClick on the new page.
        m_timer.SetDelayTime(m_pageShowDelayTime);

        for (int i = 0; i < m_listObjPage.Count; ++i)
            m_listObjPage[i].gameObject.SetActive(false);

        m_listObjPage[page].gameObject.SetActive(true);

        // Hidden on every page change; Update shows it again only on the pages that advance by
        // click.
        m_clickText.gameObject.SetActive(false);
    }

    public int GetCurPage()
    {
        return m_curPage;
    }

    public void Update()
    {
        if (m_curPage == 2 ||
            m_curPage == 4 ||
            m_curPage == 5 ||
            m_curPage == 6)
        {
            if (m_timer.IsEnd() == true)
                m_clickText.gameObject.SetActive(true);
        }
    }

    //----UI event----
    public void OnClick()
    {
        // Clicks before the timer ends are ignored. A click on page 2 leads to 3, on 4 leads to 5,
        // and on 5 leads to 6.
        if (m_curPage == 2 ||
            m_curPage == 4 ||
            m_curPage == 5)
        {
            if (m_timer.IsEnd() == true)
                SetPage(m_curPage+1);
        }

        // end tutorial
        else if (m_curPage == 6 && m_timer.IsEnd() == true)
        {
            _2048TutorialMode.SetEnd();
        }   
    }

    public void OnEventMoveEnd()
    {
        if (m_curPage == 1)
            SetPage(2);
        else if (m_curPage == 3)
            SetPage(4);
    }
}
