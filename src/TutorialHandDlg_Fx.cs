/*
 * Cycles through hand objects, showing exactly one at a time. The index moves forward each time
 * the timer fires and wraps to 0 past the end. The two buttons jump straight to hand 0 or hand 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialHandDlg_Fx : DlgBase {
    private int m_index;
    public List<GameObject> m_objHand = new List<GameObject>();
    private FrameTimer m_timer = new FrameTimer(2f);

    #region 초기화
    public void Awake()
    {
        SetActive(0);
        SetDynamicFont();
    }
    #endregion

    /// <summary>
    /// An index past the end wraps to 0. For example, with 2 hands, index 2 becomes 0. Every other
    /// hand is turned off.
    /// </summary>
    public void SetActive(int index)
    {
        if (m_objHand.Count <= index)
            index = 0;

        for (int a = 0; a < m_objHand.Count; a++)
        {
            m_objHand[a].SetActive(a == index);
        }

        m_index = index;
    }

    #region 업데이트
    public void Update()
    {
        if (m_timer.IsEnd_SetNext() == false)
            return;

        // Out-of-range values are left for SetActive to wrap.
        SetActive(m_index + 1);
    }
    #endregion

    #region 버튼
    public void OnActive_0()
    {
        SetActive(0);
    }

    public void OnActive_1()
    {
        SetActive(1);
    }
    #endregion
}
